/*
 * Drives the Calc back end through the connector's interfaces and checks what lands in the Calc
 * document, sheet and service objects the wrappers hold. Each test starts from a new Application
 * with one workbook, whose first sheet is in sheet. Document and Sheet unwrap the raw objects so
 * assertions can read formats, notes, line sizes and selections directly. Several cases pin down
 * where Calc differs from Excel: addresses without $ signs, zero-based sheet Index, semicolons in
 * formulas and empty strings for cleared cells.
 */
using System;
using System.IO;
using Lanrinix.DynamicLinker;
using Lanrinix.ExcelConnector;
using Lanrinix.ExcelConnector.Interfaces;
using Microsoft.VisualBasic;
using Xunit;
using Calc = Stubs.Calc;
using OO = Lanrinix.ExcelConnector.OO;

// The Calc back end, run against the Calc (UNO) stand-in in stubs/.
public class CalcTests
{
    readonly OO.Application app = new OO.Application();
    readonly IWorkSheet sheet;

    public CalcTests()
    {
        sheet = app.WorkBooks.Add().WorkSheets[1];
    }

    /// <summary>
    /// Casts through AbstractObjectClass to the raw document; Sheet does the same for the
    /// worksheet.
    /// </summary>
    Calc.Document Document { get { return (Calc.Document)((AbstractObjectClass)app.ActiveWorkbook).Object; } }
    Calc.Sheet Sheet { get { return (Calc.Sheet)((AbstractObjectClass)sheet).Object; } }

    // A block indexed from 1, as the connector reads it.
    static object[,] Block(int rows, int columns, params object[] values)
    {
        var block = (object[,])Array.CreateInstance(typeof(object), new[] { rows, columns }, new[] { 1, 1 });
        for (int i = 0; i < values.Length; i++)
            block[i / columns + 1, i % columns + 1] = values[i];
        return block;
    }

    [Fact]
    public void StartsCalcAndThroughItsComClass()
    {
        // The workbook added in the constructor is the only component on the desktop.
        Assert.Single(((Calc.ServiceManager)DynamicLink.ServiceManager).Desktop.Components);
        // An Application made through its COM ProgID counts only its own workbooks, so it reports
        // 0.
        var started = (IApplication)Interaction.CreateObject("Lanrinix_ExcelConnector_OO_Application");
        Assert.Equal(0, started.WorkBooks.Count);
        started.Disconnect();
    }

    [Fact]
    public void ApplicationSettingsReachCalc()
    {
        Assert.True(Document.Controller.Frame.Window.Visible);
        app.Visible = false;
        Assert.False(Document.Controller.Frame.Window.Visible);
        app.ScreenUpdating = false;
        app.DisplayAlerts = false;
        Assert.Null(app.Selection);
        // FreezePanes(3, 2) freezes what lies above row 3 and left of column 2, which is 2 rows
        // and 1 column.
        app.ActiveWindow.FreezePanes(3, 2);
        Assert.Equal(2, Document.Controller.FrozenRows);
        Assert.Equal(1, Document.Controller.FrozenColumns);
        app.Disconnect();
    }

    [Fact]
    public void WorkbooksAreAddedCountedAndIndexedFromOne()
    {
        string template = Path.GetTempFileName();
        try
        {
            // The template workbook is index 2, and the indexer returns the same document; 3 is
            // past Count, so it gives null.
            var second = app.WorkBooks.Add(template);
            Assert.Equal(2, app.WorkBooks.Count);
            Assert.Same(((AbstractObjectClass)second).Object, ((AbstractObjectClass)app.WorkBooks[2]).Object);
            Assert.Null(app.WorkBooks[3]);
        }
        finally
        {
            File.Delete(template);
        }
        Assert.Throws<Exception>(() => app.WorkBooks.Add(template));
    }

    [Fact]
    public void WorksheetsAreInsertedWhereTheAddOverloadsSay()
    {
        var sheets = app.ActiveWorkbook.WorkSheets;
        // With no arguments the sheet is appended at the end; (null, sheet) inserts after that
        // sheet and (sheet) inserts before it. The names follow the count before each insert, 3, 4
        // and 5, and the last sheet added becomes active.
        Assert.Equal("new3", sheets.Add().Name);
        Assert.Equal("new4", sheets.Add(null, sheets["Sheet1"]).Name);
        Assert.Equal("new5", sheets.Add(sheets["Sheet1"]).Name);
        Assert.Equal(new[] { "new5", "Sheet1", "new4", "Sheet2", "Sheet3", "new3" }, Document.Sheets.Items.ConvertAll(s => s.Name));
        Assert.Equal(6, sheets.Count);
        Assert.Equal("new5", app.ActiveWorkbook.ActiveSheet.Name);
    }

    [Fact]
    public void WorksheetsAreNamedFoundWalkedCopiedAndDeleted()
    {
        var sheets = app.ActiveWorkbook.WorkSheets;
        sheet.Name = "Data_2024_1";
        // A lookup with '.' and '-' finds the name that has '_' in those places.
        Assert.Equal("Data_2024_1", sheets["Data.2024-1"].Name);
        // Index counts from zero in Calc: the second sheet reports 1.
        Assert.Equal(1, sheets["Sheet2"].Index);
        var third = sheet.Next.Next;
        Assert.Equal("Sheet3", third.Name);
        // Past the last sheet, Next still returns a wrapper, but one that holds null.
        Assert.Null(((AbstractObjectClass)third.Next).Object);
        third.Copy(null, null);
        Assert.Equal("Sheet3_3", sheets[4].Name);
        third.Delete();
        Assert.Equal(new[] { "Data_2024_1", "Sheet2", "Sheet3_3" }, Document.Sheets.Items.ConvertAll(s => s.Name));
    }

    [Fact]
    public void CellsAreAddressedWrittenAndRead()
    {
        sheet.Range[2, 3].Value = 5.5;
        Assert.Equal(5.5, sheet.Range["C2"].Value);
        Assert.Equal(5.5.ToString(), sheet.Cells[2, 3].Text);
        sheet.Range["A1"].Text = "name";
        Assert.Equal("name", sheet.Range[1, 1].Value);
        sheet.Range["A4:B5"].Value = Block(2, 2, 1.0, 2.0, 3.0, 4.0);
        // Calc addresses carry no $ signs and keep the start:end form even for a single cell.
        Assert.Equal("A4:B5", sheet.Range[sheet.Range[4, 1], sheet.Range[5, 2]].Address);
        // Cells counts from 1 relative to B4, so row 2, column 1 is B5, whose Top and Left are 5
        // and 2.
        var relative = sheet.Range[4, 2].Cells[2, 1];
        Assert.Equal(4.0, relative.Value);
        Assert.Equal("B5:B5", relative.Address);
        Assert.Equal(5u, relative.Top);
        Assert.Equal(2u, relative.Left);
        // A1, C2 and the A4:B5 block together span A1:C5.
        Assert.Equal("A1:C5", sheet.UsedRange.Address);
        // Column 300 falls back to 256, which is IV, and an unreadable address gives null.
        Assert.Equal("IV5:IV5", sheet.Range[5, 300].Address);
        Assert.Null(sheet.Range["A1:?"]);
    }

    [Fact]
    public void ValueIsWrittenAndReadByItsKind()
    {
        sheet.Range[1, 1].Value = 2.5;
        // The int comes back as the double 7.0, and text starting with = reads back as that
        // formula.
        sheet.Range[1, 2].Value = 7;
        sheet.Range[1, 3].Value = "text";
        sheet.Range[1, 4].Value = "=A1";
        sheet.Range[1, 5].Value = "gone";
        // Writing null clears the cell, which then reads as an empty string.
        sheet.Range[1, 5].Value = null;
        Assert.Equal(new object[] { 2.5, 7.0, "text", "=A1", "" },
            Array.ConvertAll(new[] { 1, 2, 3, 4, 5 }, column => sheet.Range[1, column].Value));
        // A null in a block leaves its cell untouched, so A1 keeps 2.5.
        sheet.Range["A1:B2"].Value = Block(2, 2, null, 2.0, "three", 4.0);
        Assert.Equal(new object[] { 2.5, 2.0, "three", 4.0 }, new object[] { Sheet.Find(1, 1).Value, Sheet.Find(1, 2).Value, Sheet.Find(2, 1).Value, Sheet.Find(2, 2).Value });
        sheet.Range["A3:B3"].Value = Block(1, 2, "five", 6.0);
        Assert.Equal(6.0, sheet.Range["B3"].Value);
    }

    [Fact]
    public void FormulasAreConvertedToA1FormWithSemicolons()
    {
        // From A3, R[-2]C is A1 and R1C[1] is B1; commas become semicolons, as they do in the
        // ROUND that RoundValue writes.
        sheet.Range[3, 1].FormulaR1C1 = "=SUM(R[-2]C,R1C[1])";
        Assert.Equal("=SUM(A1;B1)", sheet.Range["A3"].Value);
        sheet.Range["B4"].FormulaR1C1 = "=R[-1]C[-1]";
        Assert.Equal("=A3", sheet.Range["B4"].Value);
        sheet.Range[3, 2].RoundValue(3.5, 2);
        Assert.Equal("=ROUND(3.5;2)", sheet.Range[3, 2].Value);
    }

    [Fact]
    public void FormattingReachesTheCells()
    {
        var range = sheet.Range["A1:B2"];
        range.NumberFormat = "0.00%";
        // An unknown format string is ignored, so key 6 from 0.00% stays.
        range.NumberFormat = "unknown format";
        range.VerticalAlignment = Consts.VerticalAlignment.Top;
        range.HorizontalAlignment = Consts.HorizontalAlignment.Right;
        range.WrapText = true;
        range.Font.Size = 14;
        range.Font.Bold = true;
        range.Font.Italic = true;
        range.Font.Underline = true;
        range.Font.Name = "Courier";
        // ColorIndex 3 reaches Calc as the RGB value 0xFF0000.
        range.Interior.ColorIndex = 3;
        range.Merge();
        range.ColumnWidth = 10;
        range.RowHeight = 20;

        Assert.True(range.WrapText && range.Font.Bold && range.Font.Italic && range.Font.Underline);
        Assert.Equal(14, range.Font.Size);
        Assert.Equal("Courier", range.Font.Name);
        Assert.Equal(10, range.ColumnWidth, 6);
        Assert.Equal(20, range.RowHeight, 1);
        // B2 is the range's far corner, so settings made on the whole range must show there.
        var format = Sheet.At(2, 2).Format;
        Assert.Equal(6, format["NumberFormat"]);
        Assert.Equal(1, format["vertJustify"]);
        Assert.Equal(3, format["horiJustify"]);
        Assert.Equal(0xFF0000, format["cellBackColor"]);
        Assert.Equal(true, format["Merge"]);
    }

    [Fact]
    public void BordersMapTheWeightToOneEdgeOrToAll()
    {
        // One edge index sets one line: Thick gives topLine a width of 200 and leaves leftLine at
        // 0.
        sheet.Range["B2"].Borders[(int)Consts.BorderType.EdgeTop].Weight = Consts.Weight.Thick;
        var border = (Calc.TableBorder)Sheet.At(2, 2).Format["tableBorder"];
        Assert.Equal((short)200, border.topLine.innerLineWidth);
        Assert.Equal((short)0, border.leftLine.innerLineWidth);

        // Setting Weight or ColorIndex on the whole collection sets all six lines; Medium becomes
        // width 100.
        sheet.Range["C3"].Borders.Weight = Consts.Weight.Medium;
        sheet.Range["C3"].Borders.ColorIndex = 3;
        border = (Calc.TableBorder)Sheet.At(3, 3).Format["tableBorder"];
        foreach (var line in new[] { border.leftLine, border.topLine, border.bottomLine, border.rightLine, border.verticalLine, border.horizontalLine })
        {
            Assert.Equal((short)100, line.innerLineWidth);
            Assert.Equal(0xFF0000, line.color);
        }
        // HairLine becomes width 1 and Thin becomes 20.
        sheet.Range["D4"].Borders.Weight = Consts.Weight.HairLine;
        sheet.Range["D5"].Borders.Weight = Consts.Weight.Thin;
        Assert.Equal((short)1, ((Calc.TableBorder)Sheet.At(4, 4).Format["tableBorder"]).rightLine.innerLineWidth);
        Assert.Equal((short)20, ((Calc.TableBorder)Sheet.At(5, 4).Format["tableBorder"]).rightLine.innerLineWidth);
    }

    [Fact]
    public void RowsAndColumnsAreIndexedSizedGroupedAndEdited()
    {
        sheet.Range["A2"].Value = "two";
        sheet.Range["A3"].Value = "three\nlines";
        // Sheet.Rows spans all 65536 rows, while a range's Rows and Columns count only its own.
        Assert.Equal(65536, sheet.Rows.Count);
        Assert.Equal(3, sheet.Range["A1:B3"].Rows.Count);
        Assert.Equal(2, sheet.Range["A1:B3"].Columns.Count);
        sheet.Rows["2:5"].RowHeight = 20;
        Assert.Equal(20, sheet.Range["A5"].RowHeight, 1);
        sheet.Rows["2:3"].NumberFormat = "@";
        // Formatting whole rows reaches column 256, and "@" arrives as format key 8.
        Assert.Equal(8, Sheet.At(3, 256).Format["NumberFormat"]);
        sheet.Rows.AutoFit();
        // AutoFit sizes row 3 for its two lines, giving a height of 904.
        Assert.Equal(904, Sheet.Lines["R3.height"]);
        sheet.Columns[2].ColumnWidth = 15;
        Assert.Equal(15, sheet.Columns["B"].ColumnWidth, 2);
        sheet.Columns.AutoFit();
        Assert.Equal(2200, Sheet.Lines["C1.width"]);
        // Rows 2 to 3 and columns C to D go to outline level 1.
        sheet.Range["A2:B3"].Rows.Group();
        sheet.Range["C1:D1"].Columns.Group();
        Assert.Equal(1, Sheet.Lines["R3.OutlineLevel"]);
        Assert.Equal(1, Sheet.Lines["C4.OutlineLevel"]);

        sheet.Rows[2].Copy(sheet.Rows[6]);
        Assert.Equal("two", sheet.Range["A6"].Value);
        sheet.Rows[2].Copy(sheet.Range["A7:B8"]);
        Assert.Equal("two", sheet.Range["A8"].Value);
        // A row inserted above pushes "two" from A2 to A3; the Delete that follows undoes it.
        sheet.Rows[1].Insert();
        Assert.Equal("two", sheet.Range["A3"].Value);
        sheet.Rows[1].Delete();
        sheet.Rows[2].ClearContents();
        Assert.Equal("", sheet.Range["A2"].Value);
        sheet.Columns[1].Copy(sheet.Columns[3]);
        Assert.Equal("three\nlines", sheet.Range["C3"].Value);
        // Inserting a column moves the copy of A3's text from C3 to D3.
        sheet.Columns[1].Insert();
        Assert.Equal("three\nlines", sheet.Range["D3"].Value);
        sheet.Rows["2:3"].ClearContents();
        Assert.Equal("", sheet.Range["D3"].Value);
    }

    [Fact]
    public void RangesAreCopiedAndShifted()
    {
        sheet.Range["A1:A3"].Value = Block(3, 1, "b", 2.0, "a");
        sheet.Range["A1:A3"].Copy(sheet.Range["C1"]);
        Assert.Equal("a", sheet.Range["C3"].Value);
        // Delete(Up) drops C1 and lifts 2.0 from C2; Insert(Right) pushes it on to D1 and leaves
        // C1 empty.
        sheet.Range["C1"].Delete(Consts.DeleteShift.Up);
        Assert.Equal(2.0, sheet.Range["C1"].Value);
        sheet.Range["C1"].Insert(Consts.InsertShift.Right);
        Assert.Equal(2.0, sheet.Range["D1"].Value);
        // Delete without a shift pulls cells up, bringing "a" from C2 to C1.
        sheet.Range["C1"].Delete();
        Assert.Equal("a", sheet.Range["C1"].Value);
    }

    [Fact]
    public void CommentsAreAddedWrittenAndShown()
    {
        var cell = sheet.Range["B2"];
        cell.AddComment();
        cell.Comment.Text("checked");
        cell.Comment.Visible = true;
        var note = (Calc.Annotation)Sheet.At(2, 2).Note;
        Assert.Equal("checked", note.String);
        Assert.True(note.IsVisible);
    }

    [Fact]
    public void SaveToWordInsertsTheUsedRange()
    {
        var document = new Stubs.WordDocument();
        // SaveToWord returns false on an empty sheet; with data it inserts an HTML table, with <
        // escaped and 2.0 written as 2.
        Assert.False(sheet.SaveToWord(document));
        sheet.Range["A1:B2"].Value = Block(2, 2, "x<y", 2.0, null, null);
        Assert.True(sheet.SaveToWord(document));
        Assert.Contains("<td>x&lt;y</td><td>2</td>", document.Text);
    }

    [Fact]
    public void DynamicLinkReachesTheServiceManager()
    {
        DynamicLink.ServiceManager = null;
        Assert.IsType<Calc.ServiceManager>(DynamicLink.ServiceManager);
        Assert.Same(Document.Controller.Frame, DynamicLink.Frame(Document));
        // GoToCell with ToPoint B2:C3 selects rows 2 to 3 and columns 2 to 3.
        DynamicLink.DispatchHelper(Document, ".uno:GoToCell", DynamicLink.AddPropertyValues("ToPoint", "B2:C3"));
        Assert.Equal(new[] { 2, 2, 3, 3 }, new[] { Document.Selection.R1, Document.Selection.C1, Document.Selection.R2, Document.Selection.C2 });
        // Enum names resolve to their numbers, RIGHT to 3, and an unknown name throws.
        Assert.Equal(3, DynamicLink.GetEnumValue("com.sun.star.table.CellHoriJustify", "RIGHT"));
        Assert.Throws<Exception>(() => DynamicLink.GetEnumValue("com.sun.star.table.CellHoriJustify", "NOWHERE"));
    }
}
