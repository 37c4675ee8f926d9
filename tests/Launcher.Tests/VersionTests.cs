/*
 * Pins down how Version is built from dotted strings and from packed digit strings or integers. It
 * also covers how a version prints with and without its build part, and how the comparison
 * operators order versions part by part, with a missing build counting as zero.
 */
using Xunit;

public class VersionTests
{
    [Fact]
    public void ReadsThreeAndFourPartNumbers()
    {
        Version v = Version.CreateFromFullNumber("4.6.5");
        // A three-part number leaves the build, num4, at 0, and the third part is held as a float.
        Assert.Equal((4, 6, 5f, 0), (v.num1, v.num2, v.num3, v.num4));
        Version build = Version.CreateFromFullNumber("4.6.5.2");
        Assert.Equal(2, build.num4);
        Assert.Equal("4.6.5", build.niceNumber());
        Assert.Equal("4.6.5 [ build 2 ]", build.niceNumber(false));
    }

    [Fact]
    public void ComparesPartByPart()
    {
        // Parts compare as numbers, not text: 6 is below 10, so 4.6.5 sorts before 4.10.0.
        Assert.True(Version.CreateFromFullNumber("4.6.5") < Version.CreateFromFullNumber("4.10.0"));
        Assert.True(Version.CreateFromFullNumber("4.6.5.2") > Version.CreateFromFullNumber("4.6.5.1"));
        Assert.True(Version.CreateFromFullNumber("4.6.5") == Version.CreateFromFullNumber("4.6.5.0"));
        Assert.False(Version.CreateFromFullNumber("5.0.0") <= Version.CreateFromFullNumber("4.9.9"));
        // Comparing with null gives false rather than throwing.
        Assert.False(Version.CreateFromFullNumber("4.6.5") == null);
    }

    [Fact]
    public void AnEmptyOrUnknownNumberIsZero()
    {
        // An empty string yields -1 in the first part, while a single part such as "7" yields all
        // zeros.
        Assert.True(Version.CreateFromFullNumber("") == new Version(-1, 0, 0f, 0));
        Assert.True(Version.CreateFromFullNumber("7") == new Version(0, 0, 0f, 0));
    }

    [Fact]
    public void ShortNumbersBuildsAndTheFormattedNumber()
    {
        Assert.Equal("4.6.5", Version.CreateFromShortNumber("465").niceNumber());
        Assert.True(Version.CreateFromShortNumber("465") == Version.CreateFromFullNumber("4.6.5"));
        // In a packed string each digit is one part, so "4652" reads as 4.6.5 with build 2.
        Assert.Equal("4.6.5 [ build 2 ]", Version.CreateFromShortNumber("4652").niceNumber(false));
        Assert.Equal("4.6.5.0", new Version(465).fullNumber);
        Assert.Equal("4.6.5.2", new Version(4652).fullNumber);
        Assert.True(Version.CreateFromFullNumber("4.6.5.2").IsSameVersionDifferentBuild(Version.CreateFromFullNumber("4.6.5.3")));
        Assert.False(Version.CreateFromFullNumber("4.6.5.2").IsSameVersionDifferentBuild(Version.CreateFromFullNumber("4.6.5.2")));
        // The size argument goes into an empty size tag placed after the version and before the
        // build text.
        Assert.Equal("4.6.5<size=25></size> [ build 2 ]", Version.CreateFromFullNumber("4.6.5.2").formattedNumber(25f, false));
    }

    [Fact]
    public void DriveAndSheetLinks()
    {
        Assert.Equal("https://drive.google.com/uc?export=download&id=abc", Online.GoogleDrive.GetDownloadLink("abc"));
        Assert.Equal("https://docs.google.com/feeds/download/spreadsheets/Export?includegid=1&key=k&exportFormat=csv&gid=3&id=k",
            Online.GoogleDrive.GetSheetDownloadLink("k", "3"));
    }
}
