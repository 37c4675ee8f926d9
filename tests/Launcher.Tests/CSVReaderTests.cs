/*
 * Checks that CSVReader.New parses a sheet whose first row names the columns, and that SafeParse
 * finds a cell by its row key and column name, giving the default when there is no such cell.
 */
using Xunit;

public class CSVReaderTests
{
    /// <summary>
    /// The sheet holds a quoted comma, doubled quotes, a line break inside quotes, and a last row
    /// with one cell and no closing line break.
    /// </summary>
    const string sheet = "key,IFSCL,LyokoConquerors\r\n" +
        "note,\"a, b\",\"say \"\"hi\"\"\"\r\n" +
        "lines,\"one\ntwo\",\r\n" +
        "short,x";

    [Fact]
    public void QuotedCellsKeepCommasQuotesAndLineBreaks()
    {
        CSVReader reader = CSVReader.New(sheet);
        Assert.Equal("a, b", reader.SafeParse("note", "IFSCL", "-", false));
        Assert.Equal("say \"hi\"", reader.SafeParse("note", "LyokoConquerors", "-", false));
        Assert.Equal("one\ntwo", reader.SafeParse("lines", "IFSCL", "-", false));
        Assert.Equal("x", reader.SafeParse("short", "IFSCL", "-", false));
    }

    [Fact]
    public void MissingOrEmptyCellsGiveTheDefault()
    {
        CSVReader reader = CSVReader.New(sheet);
        Assert.Equal("-", reader.SafeParse("nothing", "IFSCL", "-", false));
        Assert.Equal("-", reader.SafeParse("note", "Other", "-", false));
        // The "short" row has no second cell, so this column gives the default.
        Assert.Equal("-", reader.SafeParse("short", "LyokoConquerors", "-", false));
        Assert.Equal("", reader.SafeParse("lines", "LyokoConquerors", "-", false));
        // The last argument decides an empty cell: false returns "", true returns the default.
        Assert.Equal("-", reader.SafeParse("lines", "LyokoConquerors", "-", true));
    }
}
