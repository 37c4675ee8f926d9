/*
 * Holds a version as four parts: num1 of -1 means the leading part is absent, num3 is a float that
 * may carry a fraction, and num4 is a build number. Instances come from the constructors or from
 * factories that parse dotted strings, short numeric strings, floats or packed integers. Equality,
 * hashing and == go through number, which is the dotted full string with its dots removed. The <,
 * > and related operators instead compare the parts one after another.
 */
using System;
using System.Linq;

public class Version
{
    public int num1;
    public int num2;
    public float num3;
    public int num4;

    /// <summary>
    /// Splits num3 into its whole part and a fraction shown in a smaller size: 2.5 gives "2", then
    /// "0.5" minus its leading character, ".5". A whole num3 leaves an empty size tag.
    /// </summary>
    public string formattedNumber(float decimalSize = 25f, bool isPublic = true)
    {
        return
            (this.num1 != -1 ? this.num1.ToString() + "." : "")
            + this.num2.ToString()
            + "."
            + ((int)num3).ToString()
            + "<size=" + decimalSize + ">" + ((num3 - (int)num3).ToString()).Substring(1) + "</size>"
            + (!isPublic ? " [ build " + this.num4 + " ]" : "");
    }
    /// <summary>
    /// The -1 sentinel drops num1; with isPublic false and num4 nonzero, (1,2,3,4) gives "1.2.3 [
    /// build 4 ]".
    /// </summary>
    public string niceNumber(bool isPublic = true)
    {
        return
            (this.num1 != -1 ? this.num1.ToString() + "." : "")
            + this.num2.ToString()
            + "."
            + this.num3.ToString()
            + (!isPublic && this.num4 != 0 ? " [ build " + this.num4 + " ]" : "");
    }
    public string fullNumber => ((this.num1 != -1 ? this.num1.ToString() + "." : "") + this.num2.ToString() + "." + this.num3.ToString() + "." + this.num4.ToString());
    public string shortNumber => number.ToString();
    public int number => int.Parse(this.fullNumber.Replace(".", ""));


    public Version(int _num1, int _num2, float _num3, int _num4 = 0)
    {
        this.num1 = _num1;
        this.num2 = _num2;
        this.num3 = _num3;
        this.num4 = _num4;
    }
    /// <summary>
    /// Picks a layout by magnitude: 42 gives (-1,4,2), 123 gives (1,2,3) and 1234 gives (1,2,3,4),
    /// with num3 receiving an integer quotient. Out-of-range input only logs and leaves every part
    /// zero.
    /// </summary>
    public Version(int num)
    {
        if (num >= -99 && num <= 99) //version XX.XD
        {
            num1 = -1;
            num2 = num / 10;
            num3 = num % 10;
        }
        else if (num >= -999 && num <= 999) //version X.XXD
        {
            num1 = num / 100;
            num2 = num % 100 / 10;
            num3 = num % 10;
        }
        else if (num >= -9999 && num <= 9999) //version X.XX.X.X (build)
        {
            num1 = num / 1000;
            num2 = (num - (1000 * num1)) / 100;
            num3 = (num - (1000 * num1) - (100 * num2)) / 10;
            num4 = (int)(num - (1000 * num1) - (100 * num2) - (10f * num3));
        }
        else
        {
            UnityEngine.Debug.Log("Creating version information: Input is out of boundaries: " + num.ToString() + " - [-9999,9999]");
        }
    }

    /// <summary>
    /// The part count chooses the layout: two parts set num1 to -1, three set the build to 0, and
    /// four fill all parts. Any other count, including the single part from an empty string, yields
    /// all zeros and logs only for non-empty input. int.Parse keeps num3 whole and throws on
    /// non-numeric parts.
    /// </summary>
    public static Version CreateFromFullNumber(String fullNo)
    {
        string[] fullSplit = fullNo.Split('.');

        if (fullSplit.Length == 2)
        {
            return CreateFromNumbers(-1, int.Parse(fullSplit[0]), int.Parse(fullSplit[1]), 0);
        }
        else if (fullSplit.Length == 3)
        {
            return CreateFromNumbers(int.Parse(fullSplit[0]), int.Parse(fullSplit[1]), int.Parse(fullSplit[2]), 0);
        }
        else if (fullSplit.Length == 4)
        {
            return CreateFromNumbers(int.Parse(fullSplit[0]), int.Parse(fullSplit[1]), int.Parse(fullSplit[2]), int.Parse(fullSplit[3]));
        }
        else
        {
            if (!string.IsNullOrEmpty(fullNo))
                UnityEngine.Debug.Log("Unknown format for version information creation: " + string.Join(",", fullSplit));

            return CreateFromNumbers(0, 0, 0, 0);
        }
    }
    public static Version CreateFromShortNumber(string shortNo)
    {
        if (string.IsNullOrEmpty(shortNo))
            return CreateFromNumbers(0, 0, 0, 0);

        // Empty input yields all zeros; anything else is parsed as a float and split up by
        // CreateFromNumber.
        return CreateFromNumber(float.Parse(shortNo));
    }
    public static Version CreateFromNumber(float no)
    {
        int num1 = 0;
        int num2 = 0;
        float num3 = 0;
        int num4 = 0;

        // Unlike the int constructor, the first two layouts keep the fraction in num3: 42.5 gives
        // num2 4 and num3 2.5, and 123.5 gives (1,2,3.5). The four-digit layout truncates num3 and
        // num4.
        if (no >= -99 && no <= 99) //version XX.XD
        {
            num1 = -1;
            num2 = (int)(no / 10);
            num3 = no - (10 * num2);
        }
        else if (no >= -999 && no <= 999) //version X.XXD
        {
            num1 = (int)(no / 100);
            num2 = (int)((no - (100 * num1)) / 10);
            num3 = no - (100 * num1) - (10 * num2);
        }
        else if (no >= -9999 && no <= 9999) //version X.XX.X.X (build)
        {
            num1 = (int)(no / 1000);
            num2 = (int)((no - (1000 * num1)) / 100);
            num3 = (int)((no - (1000 * num1) - (100 * num2)) / 10);
            num4 = (int)(no - (1000 * num1) - (100 * num2) - (10f * num3));
        }
        else
        {
            UnityEngine.Debug.Log("Creating version information: Input is out of boundaries: " + no.ToString() + " - [-9999,9999]");
        }

        return CreateFromNumbers(num1, num2, num3, num4);
    }
    public static Version CreateFromNumbers(int no1, int no2, float no3, int no4 = 0)
    {
        return new Version(no1, no2, no3, no4);
    }

    public override int GetHashCode()
    {
        // Hashes only number, which matches Equals, so equal versions share a hash.
        unchecked // Overflow is fine, just wrap
        {
            int hash = 17;
            hash = hash * 23 + this.number.GetHashCode();
            return hash;
        }
    }
    public override bool Equals(object other)
    {
        if (!(other is Version))
            return false;

        Version otherV = (Version)other;

        return (this.number == otherV.number);
    }
    public bool IsSameVersion(Version other)
    {
        // Ignores num4 and compares num3 as an exact float.
        if (this.num1 == other.num1 &&
            this.num2 == other.num2 &&
            this.num3 == other.num3)
            return true;

        return false;
    }
    public bool IsSameVersionDifferentBuild(Version other)
    {
        return (IsSameVersion(other) && this.num4 != other.num4);
    }

    public static bool operator ==(Version a, Version b)
    {
        // Two nulls are equal and one null is not; otherwise number decides.
        return a is null || b is null ? ReferenceEquals(a, b) : a.number == b.number;
    }
    public static bool operator !=(Version a, Version b)
    {
        return !(a == b);
    }
    public static bool operator <(Version a, Version b)
    {
        bool result = false;

        // The first differing part decides, so (1,2,3,0) < (1,3,0,0), and a num1 of -1 ranks below
        // any non-negative num1. A null operand throws here, unlike with ==.
        if (a.num1 < b.num1)
            result = true;
        else if (a.num1 == b.num1 && a.num2 < b.num2)
            result = true;
        else if (a.num1 == b.num1 && a.num2 == b.num2 && a.num3 < b.num3)
            result = true;
        else if (a.num1 == b.num1 && a.num2 == b.num2 && a.num3 == b.num3 && a.num4 < b.num4)
            result = true;

        return result;
    }
    public static bool operator <=(Version a, Version b)
    {
        // Combines the part-wise < with the number-based ==.
        return a < b || a == b;
    }
    public static bool operator >(Version a, Version b)
    {
        bool result = false;

        if (a.num1 > b.num1)
            result = true;
        else if (a.num1 == b.num1 && a.num2 > b.num2)
            result = true;
        else if (a.num1 == b.num1 && a.num2 == b.num2 && a.num3 > b.num3)
            result = true;
        else if (a.num1 == b.num1 && a.num2 == b.num2 && a.num3 == b.num3 && a.num4 > b.num4)
            result = true;

        return result;
    }
    public static bool operator >=(Version a, Version b)
    {
        return a > b || a == b;
    }

    public static Version operator +(Version a, Version b)
    {
        // Adds part by part with no carry: (1,2,3,0) + (0,0,9,0) gives (1,2,12,0).
        return new Version(a.num1 + b.num1, a.num2 + b.num2, a.num3 + b.num3, a.num4 + b.num4);
    }
    public static Version operator -(Version a, Version b)
    {
        return new Version(a.num1 - b.num1, a.num2 - b.num2, a.num3 - b.num3, a.num4 - b.num4);
    }

    public override string ToString()
    {
        return "Version: " + fullNumber;
    }
}
