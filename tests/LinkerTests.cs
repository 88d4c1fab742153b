/*
 * Checks the DynamicLink calls by name and the Strings and Consts helpers on plain values, with no
 * spreadsheet program involved. It covers late-bound property and method calls and how their
 * failures are wrapped, file URLs, column letters, cell addresses, R1C1 parts and their conversion
 * to A1 form, and the number format table.
 */
using System;
using System.Reflection;
using System.Text;
using Lanrinix.DynamicLinker;
using Lanrinix.ExcelConnector;
using Xunit;

public class LinkerTests
{
    [Fact]
    public void InvokeFamilyReadsWritesAndCallsByName()
    {
        var builder = new StringBuilder("abcdef");
        Assert.Equal(6, DynamicLink.InvokeGetProperty(builder, "Length"));
        DynamicLink.InvokeSetProperty(builder, "Length", 3);
        Assert.Equal("abc", builder.ToString());
        Assert.Equal("bc", DynamicLink.InvokeMethod("abc", "Substring", 1));
        Assert.Equal(3, DynamicLink.Invoke("abc", "Length", BindingFlags.GetProperty));
    }

    [Fact]
    public void InvokeWrapsTheCauseOfAFailedCall()
    {
        // A failed call becomes an Exception whose message is a fixed prefix, the member name, ".
        // " and the cause's message. The cause is a TargetInvocationException when the member
        // threw, and a MissingMethodException when the member does not exist.
        var thrown = Assert.Throws<Exception>(() => DynamicLink.InvokeMethod("abc", "Substring", 10));
        var invocation = Assert.IsType<TargetInvocationException>(thrown.InnerException);
        Assert.Equal("Ошибка при вызове метода Substring. " + invocation.InnerException.Message, thrown.Message);

        thrown = Assert.Throws<Exception>(() => DynamicLink.InvokeGetProperty("abc", "NoSuchMember"));
        Assert.IsType<MissingMethodException>(thrown.InnerException);
        Assert.Equal(DynamicLink.ErrorInvoke + "NoSuchMember. " + thrown.InnerException.Message, thrown.Message);
    }

    [Fact]
    public void PathConverterMakesAFileUrl()
    {
        Assert.Equal("file:///C:/data/book.ods", DynamicLink.PathConverter(@"C:\data\book.ods"));
        Assert.Equal("file:////tmp/book.ods", Strings.PathConverter("/tmp/book.ods"));
    }

    [Fact]
    public void ParseColumnCountsInBijectiveBase26()
    {
        Assert.Equal("A", Strings.ParseColumn(1));
        Assert.Equal("Z", Strings.ParseColumn(26));
        // Letters count from 1 with no zero digit: 27 is AA, 52 = 1*26+26 is AZ, and 256 = 9*26+22
        // is IV.
        Assert.Equal("AA", Strings.ParseColumn(27));
        Assert.Equal("AZ", Strings.ParseColumn(52));
        Assert.Equal("BA", Strings.ParseColumn(53));
        Assert.Equal("IV", Strings.ParseColumn(256));
    }

    [Fact]
    public void MakeAddressPutsColumnLettersBeforeTheRow()
    {
        Assert.Equal("AB3", Strings.MakeAddress(3, 28));
        Assert.Equal("A1:B3", Strings.MakeAddress(1, 1, 3, 2));
    }

    [Fact]
    public void MakeNumReadsCurrentAbsoluteAndRelativeForms()
    {
        // A bare R means the current number, R12 is absolute, and R[-2] counts back from 10 to 8.
        Assert.Equal(7, Strings.MakeNum("R", 7));
        Assert.Equal(12, Strings.MakeNum("R12", 7));
        Assert.Equal(8, Strings.MakeNum("R[-2]", 10));
        Assert.Equal(13, Strings.MakeNum("C[3]", 10));
    }

    [Fact]
    public void StringHelpersCutAndReplace()
    {
        Assert.Equal("", Strings.Replace(null, ';', ','));
        Assert.Equal("", Strings.Replace(null, ';', "; "));
        Assert.Equal("a,b,c", Strings.Replace("a;b;c", ';', ','));
        Assert.Equal("a; b", Strings.Replace("a;b", ';', "; "));
        // TrimString cuts n characters off the end, TrimFrom drops the first n, and FirstChars
        // keeps the first n.
        Assert.Equal("SUM(A1", Strings.TrimString("SUM(A1)", 1));
        Assert.Equal("SUM", Strings.TrimFrom("=SUM", 1));
        Assert.Equal("=SU", Strings.FirstChars("=SUM", 3));
        // true writes an absolute row, while false writes the number negated as a relative offset.
        Assert.Equal("R5C", Strings.FormulaBit(5, true));
        Assert.Equal("R[-2]C", Strings.FormulaBit(2, false));
    }

    [Fact]
    public void ConvertR1C1ResolvesReferencesAgainstTheZeroBasedPosition()
    {
        // The position is zero-based: row 4, column 2 is C5, so R[-1]C is C4 and R1C[1] is D1.
        // ROW() and quoted text stay as they are.
        Assert.Equal("=C4+D1", Consts.ConvertR1C1("=R[-1]C+R1C[1]", 4, 2));
        Assert.Equal("=ROUND(B2,2)", Consts.ConvertR1C1("=ROUND(RC,2)", 1, 1));
        Assert.Equal("=YEAR(A2)+ROW()", Consts.ConvertR1C1("=YEAR(RC[-1])+ROW()", 1, 1));
        Assert.Equal("=B2&\" R\"", Consts.ConvertR1C1("=RC&\" R\"", 1, 1));
    }

    [Fact]
    public void NumberFormatsFollowTheNumberFormatEnum()
    {
        // There is one format per enum member, indexed by the member's value.
        Assert.Equal(Enum.GetValues(typeof(Consts.NumberFormat)).Length, Consts.NumberFormats.Length);
        Assert.Equal("General", Consts.NumberFormats[(int)Consts.NumberFormat.General]);
        Assert.Equal("0.00%", Consts.NumberFormats[(int)Consts.NumberFormat.Percent]);
        Assert.Equal("@", Consts.NumberFormats[(int)Consts.NumberFormat.Text]);
    }
}
