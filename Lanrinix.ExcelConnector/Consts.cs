/*
 * Holds the numeric codes, number-format strings and function-name list shared by the connector,
 * plus ConvertR1C1, which rewrites the row and column references in an R1C1 formula. ConvertR1C1
 * walks the text once and copies ordinary characters. Before it treats an 'R' as the start of a
 * reference, it asks IsFormula whether that 'R' lies inside one of the names in Formulas. Each
 * reference is split into row text and column text and handed, with the current position, to
 * Strings.MakeNum and Strings.MakeAddress, whose result replaces it. The enums type the arguments
 * and properties of the interfaces, such as IRange.Delete and IBorders.LineStyle.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Lanrinix.DynamicLinker;

namespace Lanrinix.ExcelConnector
{
    /// <summary>
    /// ComVisible(false) keeps this class out of COM, unlike the Guid-tagged interfaces that use
    /// its enums.
    /// </summary>
    [ComVisible(false)]
    public static class Consts
    {
        #region Расчет размеров строк/колонок
        public const double CoefRow = 0.0355;
        public const double CoefCol = 0.1864;
        #endregion
        /// <summary>
        /// Negative members are written as unchecked casts because the underlying type is uint, so
        /// the bit pattern of the signed value is kept: Down (-4121) is stored as 4294963175, which
        /// is 2^32 minus 4121.
        /// </summary>
        public enum InsertShift : uint
        {
            Down = unchecked((uint)-4121),
            Right = unchecked((uint)-4161)
        }

        /// <summary>
        /// Taken by IRange.Delete(DeleteShift), using the same unchecked encoding as InsertShift.
        /// </summary>
        public enum DeleteShift : uint
        {
            Up = unchecked((uint)-4162),
            Left = unchecked((uint)-4159)
        }

        /// <summary>
        /// Set through IRange.VerticalAlignment. Center has the same value, -4108, as
        /// HorizontalAlignment.Center, but the enums are distinct types, so one cannot be passed
        /// for the other without a cast.
        /// </summary>
        public enum VerticalAlignment : uint
        {
            Center = unchecked((uint)-4108),
            Top = unchecked((uint)-4160),
            Bottom = unchecked((uint)-4107)
        }

        /// <summary>
        /// Set through IInterior.Pattern. Small positive codes are mixed with unchecked negative
        /// ones. No two members of this enum share a value, though some repeat values of other
        /// enums here, such as PatternNone and LineStyle.LineStyleNone.
        /// </summary>
        public enum Pattern : uint
        {
            PatternAutomatic = unchecked((uint)-4105),
            PatternChecker = 9,
            PatternCrissCross = 16,
            PatternDown = unchecked((uint)-4121),
            PatternGray16 = 17,
            PatternGray25 = unchecked((uint)-4124),
            PatternGray50 = unchecked((uint)-4125),
            PatternGray75 = unchecked((uint)-4126),
            PatternGray8 = 18,
            PatternGrid = 15,
            PatternHorizontal = unchecked((uint)-4128),
            PatternLightDown = 13,
            PatternLightHorizontal = 11,
            PatternLightUp = 14,
            PatternLightVertical = 12,
            PatternNone = unchecked((uint)-4142),
            PatternSemiGray75 = 10,
            PatternSolid = 1,
            PatternUp = unchecked((uint)-4162),
            PatternVertical = unchecked((uint)-4166),
            PatternLinearGradient = 4000,
            PatternRectangularGradient = 4001
        }

        /// <summary>
        /// Set through IRange.HorizontalAlignment.
        /// </summary>
        public enum HorizontalAlignment : uint
        {
            Center = unchecked((uint)-4108),
            Left = unchecked((uint)-4131),
            Right = unchecked((uint)-4152)
        }

        /// <summary>
        /// Read and written through IRange.Orientation. Horizontal and Vertical reuse the codes of
        /// Pattern.PatternHorizontal and Pattern.PatternVertical.
        /// </summary>
        public enum TextOrientation : uint
        {
            Downward = unchecked((uint)-4170),
            Horizontal = unchecked((uint)-4128),
            Upward = unchecked((uint)-4171),
            Vertical = unchecked((uint)-4166)
        }

        /// <summary>
        /// Passed to the two-argument IRange.Sort overload.
        /// </summary>
        public enum SortOrder : uint
        {
            Ascending = 1,
            Descending = 2
        }

        /// <summary>
        /// Holds only two special codes. IInterior.ColorIndex and IBorders.ColorIndex take a plain
        /// int, so a member must be converted before it is assigned there.
        /// </summary>
        public enum ColorIndex : uint
        {
            Auto = unchecked((uint)-4105),
            None = unchecked((uint)-4142)
        }

        /// <summary>
        /// Values for the int indexer of IBorders. The diagonals are 5 and 6, the four edges run
        /// from 7 to 10, and the inside lines are 11 and 12.
        /// </summary>
        public enum BorderType : uint
        {
            InsideHorizontal = 12,
            InsideVertical = 11,
            DiagonalDown = 5,
            DiagonalUp = 6,
            EdgeLeft = 7,
            EdgeRight = 10,
            EdgeTop = 8,
            EdgeBottom = 9
        }

        /// <summary>
        /// Used by IBorders.LineStyle and IRange.BorderAround.
        /// </summary>
        public enum LineStyle : uint
        {
            Continuous = 1,
            Dash = unchecked((uint)-4115),
            DashDot = 4,
            DashDotDot = 5,
            Dot = unchecked((uint)-4118),
            Double = unchecked((uint)-4119),
            LineStyleNone = unchecked((uint)-4142),
            SlantDashDot = 13
        }

        /// <summary>
        /// Set through IBorders.Weight. HairLine, Thin and Thick are 1, 2 and 4, while Medium is an
        /// unchecked negative code.
        /// </summary>
        public enum Weight : uint
        {
            HairLine = 1,
            Medium = unchecked((uint)-4138),
            Thin = 2,
            Thick = 4,
        }

        /// <summary>
        /// Set through IPageSetup.Orientation.
        /// </summary>
        public enum PageOrientation : uint
        {
            Landscape = 2,
            Portrait = 1
        }

        /// <summary>
        /// Unlike the enums above, this one is int-based and counts up from 0. Its 12 members
        /// follow the same order as the 12 strings of NumberFormats, so Percent (6) selects
        /// "0.00%".
        /// </summary>
        public enum NumberFormat
        {
            General = 0,
            Number,
            Money,
            Financial,
            Date,
            Time,
            Percent,
            Fractional,
            Exponential,
            Text,
            ZIP,
            Telephone
        }

        /// <summary>
        /// Names that IsFormula searches for without regard to case; an 'R' inside one of them is
        /// not read as a row reference by ConvertR1C1. The array is public and not readonly, so
        /// IsFormula uses whatever it holds at call time.
        /// </summary>
        public static string[] Formulas = new string[]{
        "AccrInt",
        "AccrIntM",
        "Acos",
        "Acosh",
        "AmorDegrc",
        "AmorLinc",
        "And",
        "Application",
        "Asc",
        "Asin",
        "Asinh",
        "Atan2",
        "Atanh",
        "AveDev",
        "Average",
        "AverageIf",
        "AverageIfs",
        "BahtText",
        "BesselI",
        "BesselJ",
        "BesselK",
        "BesselY",
        "BetaDist",
        "BetaInv",
        "Bin2Dec",
        "Bin2Hex",
        "Bin2Oct",
        "BinomDist",
        "Ceiling",
        "ChiDist",
        "ChiInv",
        "ChiTest",
        "Choose",
        "Clean",
        "Combin",
        "Complex",
        "Confidence",
        "Convert",
        "Correl",
        "Cosh",
        "Count",
        "CountA",
        "CountBlank",
        "CountIf",
        "CountIfs",
        "CoupDayBs",
        "CoupDays",
        "CoupDaysNc",
        "CoupNcd",
        "CoupNum",
        "CoupPcd",
        "Covar",
        "Creator",
        "CritBinom",
        "CumIPmt",
        "CumPrinc",
        "DAverage",
        "Days360",
        "Db",
        "Dbcs",
        "DCount",
        "DCountA",
        "Ddb",
        "Dec2Bin",
        "Dec2Hex",
        "Dec2Oct",
        "Degrees",
        "Delta",
        "DevSq",
        "DGet",
        "Disc",
        "DMax",
        "DMin",
        "Dollar",
        "DollarDe",
        "DollarFr",
        "DProduct",
        "DStDev",
        "DStDevP",
        "DSum",
        "Duration",
        "DVar",
        "DVarP",
        "EDate",
        "Effect",
        "EoMonth",
        "Erf",
        "ErfC",
        "Even",
        "ExponDist",
        "Fact",
        "FactDouble",
        "FDist",
        "Find",
        "FindB",
        "FInv",
        "Fisher",
        "FisherInv",
        "Fixed",
        "Floor",
        "Forecast",
        "Frequency",
        "FTest",
        "Fv",
        "FVSchedule",
        "GammaDist",
        "GammaInv",
        "GammaLn",
        "Gcd",
        "GeoMean",
        "GeStep",
        "Growth",
        "HarMean",
        "Hex2Bin",
        "Hex2Dec",
        "Hex2Oct",
        "HLookup",
        "HypGeomDist",
        "IfError",
        "ImAbs",
        "Imaginary",
        "ImArgument",
        "ImConjugate",
        "ImCos",
        "ImDiv",
        "ImExp",
        "ImLn",
        "ImLog10",
        "ImLog2",
        "ImPower",
        "ImProduct",
        "ImReal",
        "ImSin",
        "ImSqrt",
        "ImSub",
        "ImSum",
        "Index",
        "Intercept",
        "IntRate",
        "Ipmt",
        "Irr",
        "IsErr",
        "IsError",
        "IsEven",
        "IsLogical",
        "IsNA",
        "IsNonText",
        "IsNumber",
        "IsOdd",
        "Ispmt",
        "IsText",
        "Kurt",
        "Large",
        "Lcm",
        "LinEst",
        "Ln",
        "Log",
        "Log10",
        "LogEst",
        "LogInv",
        "LogNormDist",
        "Lookup",
        "Match",
        "Max",
        "MDeterm",
        "MDuration",
        "Median",
        "Min",
        "MInverse",
        "MIrr",
        "MMult",
        "Mode",
        "MRound",
        "MultiNomial",
        "NegBinomDist",
        "NetworkDays",
        "Nominal",
        "NormDist",
        "NormInv",
        "NormSDist",
        "NormSInv",
        "NPer",
        "Npv",
        "Oct2Bin",
        "Oct2Dec",
        "Oct2Hex",
        "Odd",
        "OddFPrice",
        "OddFYield",
        "OddLPrice",
        "OddLYield",
        "Or",
        "Parent",
        "Pearson",
        "Percentile",
        "PercentRank",
        "Permut",
        "Phonetic",
        "Pi",
        "Pmt",
        "Poisson",
        "Power",
        "Ppmt",
        "Price",
        "PriceDisc",
        "PriceMat",
        "Prob",
        "Product",
        "Proper",
        "Pv",
        "Quartile",
        "Quotient",
        "Radians",
        "RandBetween",
        "Rank",
        "Rate",
        "Received",
        "Replace",
        "ReplaceB",
        "Rept",
        "Roman",
        "Round",
        "RoundDown",
        "RoundUp",
        "RSq",
        "RTD",
        "Search",
        "SearchB",
        "SeriesSum",
        "Sinh",
        "Skew",
        "Sln",
        "Slope",
        "Small",
        "SqrtPi",
        "Standardize",
        "StDev",
        "StDevP",
        "StEyx",
        "Substitute",
        "Subtotal",
        "Sum",
        "SumIf",
        "SumIfs",
        "SumProduct",
        "SumSq",
        "SumX2MY2",
        "SumX2PY2",
        "SumXMY2",
        "Syd",
        "Tanh",
        "TBillEq",
        "TBillPrice",
        "TBillYield",
        "TDist",
        "Text",
        "TInv",
        "Transpose",
        "Trend",
        "Trim",
        "TrimMean",
        "TTest",
        "USDollar",
        "Var",
        "VarP",
        "Vdb",
        "VLookup",
        "Weekday",
        "WeekNum",
        "Weibull",
        "WorkDay",
        "Xirr",
        "Xnpv",
        "YearFrac",
        "YieldDisc",
        "YieldMat",
        "ZTest"
        };

        /// <summary>
        /// Returns true when pos falls inside the first match of any name, counting from the
        /// match's first character through the position just past its last one. Example: in
        /// "=ROUND(R[-1]C,2)", "Round" is found at 1 with length 5, so any pos from 1 to 6 gives
        /// true, including the 'R' at 1. Names are found anywhere in the text, also inside longer
        /// words. Each call searches the input once per name.
        /// </summary>
        private static bool IsFormula(string input, int pos)
        {
            for (int i = 0; i < Formulas.Length; i++)
            {
                int p = input.IndexOf(Consts.Formulas[i], StringComparison.CurrentCultureIgnoreCase);
                if (p >= 0 && pos >= p && pos <= p + Consts.Formulas[i].Length)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Метод возвращает строку R1C1 с замененными ссылками
        /// </summary>
        /// <param name="R1C1">Исходная строка</param>
        /// <param name="curRow">Номер текущей строки</param>
        /// <param name="curCol">Номер текущей колонки</param>
        public static string ConvertR1C1(string R1C1, int curRow, int curCol)
        {
            StringBuilder sb = new StringBuilder("");
            StringBuilder rowStr = new StringBuilder("");
            StringBuilder colStr = new StringBuilder("");
            // The incoming row and column are raised by one before they reach MakeNum, so a call
            // with 0 and 0 hands MakeNum 1 and 1.
            curRow++;
            curCol++;
            // Code points of '0' and '9', used below to test for decimal digits.
            int zero = Convert.ToInt32('0');
            int nine = Convert.ToInt32('9');
            // The header has no increment. Every branch below moves i forward itself, and any
            // change must keep it that way or the loop never ends.
            for (int i = 0; i < R1C1.Length; )
            {
                // Characters are copied through unchanged unless they are an 'R' that lies outside
                // a function name. An 'R' next to a letter other than a following 'C' belongs to a
                // name, such as YEAR, ROW or TRUE.
                if (R1C1[i] != 'R' || IsFormula(R1C1,i) || (i > 0 && char.IsLetter(R1C1[i - 1]))
                    || (i + 1 < R1C1.Length && char.IsLetter(R1C1[i + 1]) && R1C1[i + 1] != 'C'))
                {
                    // Copied through as is, lowercase 'r' included, since only an uppercase 'R'
                    // can open a reference, while IsFormula ignores case.
                    sb.Append(R1C1[i++]);
                    continue;
                }
                // The two builders are reused for each reference, so they are emptied first.
                rowStr.Length = 0;
                colStr.Length = 0;
                // Row part runs from the 'R' up to the next 'C'. If no 'C' follows, the rest is
                // no reference and is copied through unchanged.
                while ((i < R1C1.Length) && (R1C1[i] != 'C'))
                    rowStr.Append(R1C1[i++]);
                if (i == R1C1.Length)
                {
                    sb.Append(rowStr);
                    break;
                }
                // The 'C' opens the column part. After it only '[', ']', '-' and digits are taken,
                // so in "=R[-1]C+1" the column part is just "C".
                colStr.Append(R1C1[i++]);
                while ( i < R1C1.Length && 
                    (R1C1[i] == '[' || 
                    R1C1[i] == ']' || 
                    R1C1[i] == '-' ||
                    (Convert.ToInt32(R1C1[i]) >= zero && 
                    Convert.ToInt32(R1C1[i]) <= nine)
                    )
                )
                {
                    colStr.Append(R1C1[i]);
                    // Ending the column part at its first ']' leaves anything after the bracket to
                    // be handled as ordinary text.
                    if (R1C1[i]==']')
                    {
                        i++;
                        break;
                    }
                    i++;
                }
                // Worked example for "=R[-1]C+1": '=' is copied, rowStr becomes "R[-1]" and colStr
                // becomes "C". Both go to MakeNum with the incremented row and column,
                // MakeAddress's result is appended, and "+1" is then copied unchanged.
                sb.Append(Lanrinix.DynamicLinker.Strings.MakeAddress(
                    Lanrinix.DynamicLinker.Strings.MakeNum(rowStr.ToString(), curRow),
                    Lanrinix.DynamicLinker.Strings.MakeNum(colStr.ToString(), curCol)
                ));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Format strings in the order of the NumberFormat enum, kept exactly as written. Like
        /// Formulas, the array is public and writable.
        /// </summary>
        public static string[] NumberFormats = new string[]{
        "General",
        "#,##0.00",
        "#,##0.00$",
        "_($* #,##0.00_);_($* (#,##0.00);_($* ''''-''''??_);_(@_)",
        "[$-FC19]dd mmmm yyyy г.;@",
        "h:mm:ss;@",
        "0.00%",
        "#'''' ''''?/4",
        "0.00E+00",
        "@",
        "000000",
        "[<=9999999]###-####;(###) ###-####" };
    }
}
