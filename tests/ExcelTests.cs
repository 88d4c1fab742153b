/*
 * Drives the Excel back end through the connector's interfaces and checks the state left in the
 * Excel application, workbook and worksheet objects the wrappers hold. Each test starts from a new
 * Application with one workbook, whose first sheet is in sheet; Excel and Inner unwrap the raw
 * objects. Besides the cases shared with Calc, it covers attaching to a running Excel, sorting,
 * hiding, outlines, page setup, names, protection, macros and Word export. It also pins down where
 * Excel differs: $ addresses, one-based sheet Index, commas in formulas and null for cleared
 * cells.
 */
using System;
using System.IO;
using System.Linq;
using Lanrinix.ExcelConnector;
using Lanrinix.ExcelConnector.Interfaces;
using Microsoft.VisualBasic;
using Xunit;
using MSO = Lanrinix.ExcelConnector.MSO;
using Xl = Stubs.Excel;

// The Excel back end, run against the Excel stand-in in stubs/.
public class ExcelTests
{
    readonly MSO.Application app = new MSO.Application();
    readonly IWorkSheet sheet;

    public ExcelTests()
    {
        sheet = app.WorkBooks.Add().WorkSheets[1];
    }

    /// <summary>
    /// Inner casts any wrapper to the raw object it holds, so assertions compare against what Excel
    /// itself keeps.
    /// </summary>
    Xl.Application Excel { get { return (Xl.Application)app.Object; } }
    Xl.Worksheet Sheet { get { return Inner<Xl.Worksheet>(sheet); } }

    static T Inner<T>(object wrapper)
    {
        return (T)((AbstractObjectClass)wrapper).Object;
    }

    [Fact]
    public void StartsExcelAndThroughItsComClass()
    {
        Assert.IsType<Xl.Application>(app.Object);
        // An Application made through its COM ProgID starts with no workbooks of its own.
        var started = (IApplication)Interaction.CreateObject("Lanrinix_ExcelConnector_MSO_Application");
        Assert.Equal(0, started.WorkBooks.Count);
        started.Disconnect();
    }

    [Fact]
    public void AttachingReportsExcelNotFoundWhereNoExcelRuns()
    {
        // Passing true attaches to a running Excel instead of starting one. With none running, the
        // constructor throws the not-found message, and the ActiveApp COM class fails as well; any
        // exception type is accepted there.
        Assert.Equal("Эксель не найден.", Assert.Throws<Exception>(() => new MSO.Application(true)).Message);
        Assert.ThrowsAny<Exception>(() => Interaction.CreateObject("Lanrinix_ExcelConnector_MSO_ActiveApp"));
    }

    [Fact]
    public void ApplicationSettingsReachExcel()
    {
        app.Visible = true;
        app.ScreenUpdating = false;
        app.DisplayAlerts = false;
        Assert.True(Excel.Visible);
        Assert.False(Excel.ScreenUpdating);
        Assert.False(Excel.DisplayAlerts);
        Assert.Same(Excel.ActiveWorkbook, Inner<Xl.Workbook>(app.ActiveWorkbook));
        sheet.Range["B2:C3"].Select();
        // Excel gives the selection an absolute address, with $ signs.
        Assert.Equal("$B$2:$C$3", app.Selection.Address);
        // As in Calc, FreezePanes(3, 2) leaves 2 rows and 1 column frozen.
        app.ActiveWindow.FreezePanes(3, 2);
        Assert.Equal(2, Excel.ActiveWindow.SplitRow);
        Assert.Equal(1, Excel.ActiveWindow.SplitColumn);
        // Quit leaves no workbooks, and Close and Disconnect can still follow it.
        app.Quit();
        Assert.Equal(0, app.WorkBooks.Count);
        app.Close();
        app.Disconnect();
    }

    [Fact]
    public void WorkbooksAreAddedCountedAndIndexedFromOne()
    {
        string template = Path.GetTempFileName();
        try
        {
            var second = app.WorkBooks.Add(template);
            Assert.Equal(2, app.WorkBooks.Count);
            // Both sides count from 1: the connector's workbook 1 is Excel's own Workbooks[1].
            Assert.Same(Inner<Xl.Workbook>(second), Inner<Xl.Workbook>(app.WorkBooks[2]));
            Assert.Same(Excel.Workbooks[1], Inner<Xl.Workbook>(app.WorkBooks[1]));
        }
        finally
        {
            File.Delete(template);
        }
        // A load from the deleted template file surfaces as an Exception.
        Assert.Throws<Exception>(() => app.WorkBooks.Add(template));
    }

    [Fact]
    public void WorksheetsAreAddedNamedWalkedCopiedAndDeleted()
    {
        var sheets = app.ActiveWorkbook.WorkSheets;
        sheet.Name = "Report";
        Assert.Equal("Report", sheets["Report"].Name);
        // Index counts from 1 here. Add(sheet) goes before Report and takes 1; Add(null, sheet)
        // goes after Report, which is now at 2, so it takes 3.
        Assert.Equal(1, sheets.Add(sheet).Index);
        Assert.Equal(3, sheets.Add(null, sheet).Index);
        // With no arguments the new sheet also lands at 3, before the one just added. Three sheets
        // plus three gives 6, and the last sheet added is active and follows Report.
        Assert.Equal(3, sheets.Add().Index);
        Assert.Equal(6, sheets.Count);
        Assert.Equal(sheets[3].Name, app.ActiveWorkbook.ActiveSheet.Name);
        Assert.Equal(sheets[3].Name, sheets["Report"].Next.Name);
        // Copying after the sixth sheet makes sheet 7, named with Excel's " (2)" suffix.
        sheet.Copy(null, sheets[6]);
        Assert.Equal("Report (2)", sheets[7].Name);
        sheets[7].Delete();
        Assert.Equal(6, sheets.Count);
    }

    [Fact]
    public void CellsAreAddressedWrittenAndRead()
    {
        sheet.Range[2, 3].Value = 5.5;
        Assert.Equal(5.5, sheet.Range["C2"].Value);
        Assert.Equal(5.5.ToString(), sheet.Cells[2, 3].Text);
        sheet.Range["A1"].Text = "name";
        Assert.Equal("name", sheet.Range[1, 1].Value);
        // Excel accepts a plain zero-based array, and Cast walks the block read back row by row.
        sheet.Range["A4:B5"].Value = new object[,] { { 1.0, 2.0 }, { 3.0, 4.0 } };
        var block = (object[,])sheet.Range[sheet.Range[4, 1], sheet.Range[5, 2]].Value;
        Assert.Equal(new object[] { 1.0, 2.0, 3.0, 4.0 }, block.Cast<object>());
        var relative = sheet.Range["B4"].Cells[2, 1];
        // A single cell has a one-part $ address here, not Calc's start:end form.
        Assert.Equal("$B$5", relative.Address);
        Assert.Equal(4.0, relative.Value);
        Assert.Equal(5u, relative.Top);
        Assert.Equal(2u, relative.Left);
        Assert.Equal("$A$1:$C$5", sheet.UsedRange.Address);
    }

    [Fact]
    public void IntegerIndexerFallsBackToColumn256AndARejectedNameGivesNull()
    {
        // Column 300 falls back to 256, which is IV, and an unreadable address gives null.
        Assert.Equal("$IV$5", sheet.Range[5, 300].Address);
        Assert.Null(sheet.Range["A1:?"]);
    }

    [Fact]
    public void FormulasFallBackToCommasAndRoundValueWritesARound()
    {
        // The semicolons are turned into commas, and the stored text keeps its R1C1 references.
        sheet.Range[3, 1].FormulaR1C1 = "=SUM(R[-2]C;R[-1]C)";
        Assert.Equal("=SUM(R[-2]C,R[-1]C)", sheet.Range["A3"].Value);
        // The decimal comma in the number text becomes a point, and a comma separates ROUND's
        // arguments.
        sheet.Range[3, 2].RoundValue("3,14159", 2);
        Assert.Equal("=ROUND(3.14159,2)", sheet.Range["B3"].Value);
    }

    [Fact]
    public void FormattingReachesTheCells()
    {
        var range = sheet.Range["A1:B2"];
        // NumberFormats is indexed by the NumberFormat enum value.
        range.NumberFormat = Consts.NumberFormats[(int)Consts.NumberFormat.Percent];
        range.VerticalAlignment = Consts.VerticalAlignment.Top;
        range.HorizontalAlignment = Consts.HorizontalAlignment.Center;
        range.WrapText = true;
        range.Font.Size = 14;
        range.Font.Bold = true;
        range.Font.Italic = true;
        range.Font.Underline = true;
        range.Font.Name = "Courier";
        range.Font.Superscript = true;
        range.Font.Subscript = false;
        range.Interior.ColorIndex = 6;
        range.Interior.Pattern = Consts.Pattern.PatternGray50;
        // Border keys use Excel's border indexes: 8 is the top, 9 the bottom, 10 the right, and 11
        // and 12 are the inside lines.
        range.Borders[(int)Consts.BorderType.EdgeTop].Weight = Consts.Weight.Thick;
        var borders = sheet.Range["D4"].Borders;
        borders[(int)Consts.BorderType.EdgeLeft].Weight = Consts.Weight.Thin;
        borders[(int)Consts.BorderType.EdgeRight].Weight = Consts.Weight.Thin;
        range.Borders.LineStyle = Consts.LineStyle.Dot;
        range.Borders.ColorIndex = 3;
        range.BorderAround(Consts.LineStyle.Double);
        range.Orientation = Consts.TextOrientation.Upward;
        // Characters(1, 3) formats only the first three characters, and it is checked under its
        // own key.
        range.Characters(1, 3).Font.Bold = true;
        range.Merge();
        range.ColumnWidth = 20;
        range.RowHeight = 30;

        Assert.True(range.WrapText && range.Font.Bold && range.Font.Italic && range.Font.Underline && range.Font.Superscript);
        // D4 got only its left and right borders, so its font and orientation stay at their
        // defaults.
        Assert.False(range.Font.Subscript || sheet.Range["D4"].Font.Underline);
        Assert.Equal(Consts.Weight.Thin, Sheet.At(4, 4).Format["Borders(10).Weight"]);
        Assert.Equal(14, range.Font.Size);
        Assert.Equal("Courier", range.Font.Name);
        Assert.Equal(Consts.TextOrientation.Upward, range.Orientation);
        Assert.Equal(Consts.TextOrientation.Horizontal, sheet.Range["D4"].Orientation);
        // Unlike in Calc, width and height read back exactly.
        Assert.Equal(20, range.ColumnWidth);
        Assert.Equal(30, range.RowHeight);
        var format = Sheet.At(2, 2).Format;
        Assert.Equal("0.00%", format["NumberFormat"]);
        Assert.Equal(Consts.VerticalAlignment.Top, format["VerticalAlignment"]);
        Assert.Equal(Consts.HorizontalAlignment.Center, format["HorizontalAlignment"]);
        Assert.Equal(6, format["Interior.ColorIndex"]);
        Assert.Equal(Consts.Pattern.PatternGray50, format["Interior.Pattern"]);
        Assert.Equal(Consts.Weight.Thick, format["Borders(8).Weight"]);
        Assert.Equal(Consts.LineStyle.Double, format["Borders(9).LineStyle"]);
        Assert.Equal(Consts.LineStyle.Dot, format["Borders(11).LineStyle"]);
        Assert.Equal(3, format["Borders(12).ColorIndex"]);
        Assert.Equal(true, format["Characters(1,3).Font.Bold"]);
        // Merge records A1:B2 as the merge area.
        Assert.Equal("$A$1:$B$2", format["MergeArea"]);
    }

    [Fact]
    public void RowsAndColumnsAreIndexedSizedGroupedAndEdited()
    {
        sheet.Range["A2"].Value = "two";
        sheet.Range["A3"].Value = "three\nlines";
        Assert.Equal(65536, sheet.Rows.Count);
        Assert.Equal(3, sheet.Range["A1:B3"].Rows.Count);
        Assert.Equal(2, sheet.Range["A1:B3"].Columns.Count);
        var rows = sheet.Rows["2:3"];
        // Formatting whole rows reaches column 256, as IV3 and cell (2, 256) show.
        rows.NumberFormat = "@";
        rows.HorizontalAlignment = Consts.HorizontalAlignment.Right;
        rows.Font.Bold = true;
        rows.Interior.ColorIndex = 4;
        Assert.True(sheet.Range["IV3"].Font.Bold);
        Assert.Equal("@", Sheet.At(2, 256).Format["NumberFormat"]);
        rows.AutoFit();
        // AutoFit gives the two-line row 3 a height of 25.5, and later gives column A a width of
        // 11.
        Assert.Equal(25.5, sheet.Rows[3].RowHeight);
        sheet.Rows[4].RowHeight = 40;
        Assert.Equal(40, sheet.Range["C4"].RowHeight);
        sheet.Columns.AutoFit();
        Assert.Equal(11, sheet.Columns["A"].ColumnWidth);
        sheet.Columns[2].ColumnWidth = 15;
        Assert.Equal(15, sheet.Range["B9"].ColumnWidth);
        sheet.Range["A2:B3"].Rows.Group();
        sheet.Range["C1:D1"].Columns.Group();
        Assert.Equal(1, Sheet.Lines["R3.OutlineLevel"]);
        Assert.Equal(1, Sheet.Lines["C4.OutlineLevel"]);

        sheet.Rows[2].Copy(sheet.Rows[6]);
        Assert.Equal("two", sheet.Range["A6"].Value);
        sheet.Rows[2].Copy(sheet.Range["A7"]);
        Assert.Equal("two", sheet.Range["A7"].Value);
        sheet.Rows[1].Insert();
        Assert.Equal("two", sheet.Range["A3"].Value);
        sheet.Rows[1].Delete();
        sheet.Rows[2].ClearContents();
        // ClearContents leaves Value null here, where Calc gives an empty string.
        Assert.Null(sheet.Range["A2"].Value);
        sheet.Columns[1].Copy(sheet.Columns[3]);
        Assert.Equal("three\nlines", sheet.Range["C3"].Value);
        sheet.Columns[1].Insert();
        Assert.Equal("three\nlines", sheet.Range["D3"].Value);
    }

    [Fact]
    public void RangesAreCopiedShiftedClearedSortedAndHidden()
    {
        sheet.Range["A1:A3"].Value = new object[,] { { "b" }, { 2.0 }, { "a" } };
        sheet.Range["A1:A3"].Copy(sheet.Range["C1"]);
        Assert.Equal("a", sheet.Range["C3"].Value);
        sheet.Range["C1"].Delete(Consts.DeleteShift.Up);
        Assert.Equal(2.0, sheet.Range["C1"].Value);
        sheet.Range["C1"].Insert(Consts.InsertShift.Right);
        Assert.Equal(2.0, sheet.Range["D1"].Value);
        sheet.Range["C1"].Delete();
        Assert.Equal("a", sheet.Range["C1"].Value);
        // ClearContents keeps the cell with a null Value, while Clear removes D1 altogether, so
        // Find returns null.
        sheet.Range["C1"].ClearContents();
        Assert.Null(sheet.Range["C1"].Value);
        sheet.Range["D1"].Clear();
        Assert.Null(Sheet.Find(1, 4));
        // An ascending sort puts the number 2.0 before the texts "a" and "b".
        sheet.Range["A1:A3"].Sort(sheet.Range["A1"]);
        Assert.Equal(new object[] { 2.0, "a", "b" }, ((object[,])sheet.Range["A1:A3"].Value).Cast<object>());
        sheet.Range["A1:A3"].Sort(sheet.Range["A1"], Consts.SortOrder.Descending);
        Assert.Equal("b", sheet.Range["A1"].Value);
        // Hiding A2 hides its whole row, so B2 reports hidden.
        sheet.Range["A2"].Hidden = true;
        Assert.True(sheet.Range["B2"].Hidden);
        // AutoOutline sets the sheet's outline, and ClearOutline removes it again.
        sheet.Range["A1:A3"].AutoOutline();
        Assert.True(Sheet.AutoOutlined);
        sheet.Range["A1:A3"].ClearOutline();
        Assert.False(Sheet.AutoOutlined);
    }

    [Fact]
    public void CommentsAreAddedWrittenAndShown()
    {
        var cell = sheet.Range["B2"];
        cell.AddComment();
        cell.Comment.Text("checked");
        cell.Comment.Visible = true;
        cell.Comment.Shape.TextFrame.AutoSize = true;
        var comment = (Xl.Comment)Sheet.At(2, 2).Note;
        Assert.Equal("checked", comment.Content);
        Assert.True(comment.Visible && comment.Shape.TextFrame.AutoSize);
    }

    [Fact]
    public void SheetSetupReachesExcel()
    {
        sheet.PageSetup.LeftMargin = 20;
        sheet.PageSetup.PrintTitleRows = "$1:$2";
        sheet.PageSetup.Orientation = Consts.PageOrientation.Landscape;
        Assert.Equal(20, sheet.PageSetup.LeftMargin);
        // A page break before A10 is recorded at row 10.
        sheet.HPagebreaks.Add(sheet.Range["A10"]);
        sheet.Outline.AutomaticStyles = true;
        sheet.Hyperlinks.Add(sheet.Range["A1"], "http://localhost/", "top");
        // Protect switches protection on and keeps the password it is given.
        sheet.Protect("secret");
        // Selecting sheet 2 makes it active; Activate on sheet makes sheet 1 active again, as
        // checked below.
        app.ActiveWorkbook.WorkSheets[2].Select();
        Assert.Equal(2, app.ActiveWorkbook.ActiveSheet.Index);
        sheet.Activate();
        app.ActiveWorkbook.Names.Add("Top", sheet.Range["A1:B1"]);
        app.ActiveWorkbook.Saved = true;

        Assert.Equal("$1:$2", Sheet.PageSetup.PrintTitleRows);
        Assert.Equal(Consts.PageOrientation.Landscape, Sheet.PageSetup.Orientation);
        Assert.Equal(new[] { 10 }, Sheet.HPagebreaks.Rows);
        Assert.True(Sheet.Outline.AutomaticStyles);
        Assert.Equal(new[] { "$A$1", "http://localhost/", "top" }, Sheet.Hyperlinks.Items.Single());
        Assert.True(Sheet.Protected);
        Assert.Equal("secret", Sheet.Password);
        Assert.Equal(1, app.ActiveWorkbook.ActiveSheet.Index);
        Assert.Equal("$A$1:$B$1", Excel.ActiveWorkbook.Names.Items["Top"].Address);
        Assert.True(Excel.ActiveWorkbook.Saved);
    }

    [Fact]
    public void RunMacroLoadsTheScriptAndRunsTestWithTheGivenArguments()
    {
        // Each call loads the text as a module, runs its Test with the extra arguments and removes
        // the module again. The recorded name and arguments are those of the second call.
        app.ActiveWorkbook.RunMacro("Sub Test(a)\nEnd Sub", 3);
        app.ActiveWorkbook.RunMacro("Sub Test(a, b)\nEnd Sub", 1, "two");
        Assert.Empty(Excel.ActiveWorkbook.VBProject.Components);
        Assert.Equal("TestModule.Test", Excel.RunName);
        Assert.Equal(new object[] { 1, "two" }, Excel.RunArguments);
    }

    [Fact]
    public void SaveToWordInsertsTheUsedRangeAndRemovesItsFiles()
    {
        var document = new Stubs.WordDocument();
        Assert.False(sheet.SaveToWord(document));
        sheet.Range["A1:B1"].Value = new object[,] { { "x<y", 2.0 } };
        Assert.True(sheet.SaveToWord(document));
        Assert.Contains("<td>x&lt;y</td><td>2</td>", document.Text);
        // The table goes through an .htm file that SaveToWord deletes afterward, together with the
        // path that has .htm cut off.
        string file = Excel.ActiveWorkbook.PublishObjects.Items.Single().Filename;
        Assert.False(File.Exists(file));
        Assert.False(File.Exists(file.Substring(0, file.Length - ".htm".Length)));
    }
}
