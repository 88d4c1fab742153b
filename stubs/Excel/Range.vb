' Excel stand-in: a block of cells on a sheet (also standing for its rows or its columns), the
' cells' values and formats, fonts, fills, borders and comments, all in memory. Formulas are stored
' as text, not evaluated. Only the members that the connector calls.

Namespace Excel
    Public Enum RangeKind
        Cells
        Rows
        Columns
    End Enum

    Public Class Range
        Public Sub New(sheet As Worksheet, row1 As Integer, column1 As Integer, row2 As Integer, column2 As Integer, Optional kind As RangeKind = RangeKind.Cells)
            Grid.Check(row1, column1, row2, column2)
            Me.Sheet = sheet
            R1 = row1
            C1 = column1
            R2 = row2
            C2 = column2
            Me.Kind = kind
        End Sub

        Public ReadOnly Property Sheet As Worksheet
        Public ReadOnly Property R1 As Integer
        Public ReadOnly Property C1 As Integer
        Public ReadOnly Property R2 As Integer
        Public ReadOnly Property C2 As Integer
        Public ReadOnly Property Kind As RangeKind

        Private Shared Function Letters(column As Integer) As String
            Return If(column > 26, Letters((column - 1) \ 26), "") & ChrW(65 + (column - 1) Mod 26)
        End Function

        ' The connector passes Excel's negative constants as unsigned enum values.
        Private Shared Function Code(value As Object) As Integer
            Dim number = Convert.ToInt64(value)
            Return CInt(If(number > Integer.MaxValue, number - 4294967296L, number))
        End Function

        Private Sub ForEachCell(action As Action(Of Cell))
            For row As Integer = R1 To R2
                For column As Integer = C1 To C2
                    action(Sheet.At(row, column))
                Next
            Next
        End Sub

        Friend Sub SetFormat(name As String, value As Object)
            Sheet.SetFormat(R1, C1, R2, C2, name, value)
        End Sub

        ''' <summary>
        ''' Reads only the top-left cell, so a block whose cells differ answers with that cell's
        ''' setting, where Excel gives Null.
        ''' </summary>
        Friend Function GetFormat(name As String, fallback As Object) As Object
            Return Sheet.GetFormat(R1, C1, name, fallback)
        End Function

        ' Whole columns go by column, anything else by row.
        Private Function ByColumn() As Boolean
            Return Kind = RangeKind.Columns OrElse (Kind = RangeKind.Cells AndAlso R1 = 1 AndAlso R2 = Grid.MaxRow)
        End Function

        ' The names under which the range's rows (R5) or columns (C3) keep their sizes, hiding and outline.
        Private Function LineNames() As List(Of String)
            If ByColumn() Then Return Enumerable.Range(C1, C2 - C1 + 1).Select(Function(column) "C" & column).ToList()
            Return Enumerable.Range(R1, R2 - R1 + 1).Select(Function(row) "R" & row).ToList()
        End Function

        Public ReadOnly Property Range(Cell1 As Object, Optional Cell2 As Object = Nothing) As Range
            Get
                If TypeOf Cell1 Is Range Then
                    Dim first = CType(Cell1, Range), last = If(TypeOf Cell2 Is Range, CType(Cell2, Range), first)
                    Return New Range(Sheet, Math.Min(first.R1, last.R1), Math.Min(first.C1, last.C1), Math.Max(first.R2, last.R2), Math.Max(first.C2, last.C2))
                End If
                ' A text Cell1 is read alone and Cell2 is ignored, whereas Excel spans the block
                ' from Cell1 to Cell2.
                Dim corners = Grid.Parse(CStr(Cell1))
                Return New Range(Sheet, R1 + corners(0) - 1, C1 + corners(1) - 1, R1 + corners(2) - 1, C1 + corners(3) - 1)
            End Get
        End Property

        Public ReadOnly Property Cells As Range
            Get
                Return New Range(Sheet, R1, C1, R2, C2)
            End Get
        End Property

        Public Overloads ReadOnly Property Rows As Range
            Get
                Return New Range(Sheet, R1, C1, R2, C2, RangeKind.Rows)
            End Get
        End Property

        Public Overloads ReadOnly Property Rows(Index As Object) As Range
            Get
                Dim corners = If(TypeOf Index Is String, Grid.Parse(CStr(Index)), {CInt(Index), 0, CInt(Index), 0})
                Return New Range(Sheet, R1 + corners(0) - 1, C1, R1 + corners(2) - 1, C2, RangeKind.Rows)
            End Get
        End Property

        Public Overloads ReadOnly Property Columns As Range
            Get
                Return New Range(Sheet, R1, C1, R2, C2, RangeKind.Columns)
            End Get
        End Property

        Public Overloads ReadOnly Property Columns(Index As Object) As Range
            Get
                Dim corners = If(TypeOf Index Is String, Grid.Parse(CStr(Index)), {0, CInt(Index), 0, CInt(Index)})
                Return New Range(Sheet, R1, C1 + corners(1) - 1, R2, C1 + corners(3) - 1, RangeKind.Columns)
            End Get
        End Property

        Public ReadOnly Property Count As Integer
            Get
                If Kind = RangeKind.Rows Then Return R2 - R1 + 1
                If Kind = RangeKind.Columns Then Return C2 - C1 + 1
                Return (R2 - R1 + 1) * (C2 - C1 + 1)
            End Get
        End Property

        Public ReadOnly Property Row As Integer
            Get
                Return R1
            End Get
        End Property

        Public ReadOnly Property Column As Integer
            Get
                Return C1
            End Get
        End Property

        Public ReadOnly Property Address As String
            Get
                ' Whole rows or columns come out with both row and column parts, such as
                ' $A$1:$C$65536, where Excel writes $A:$C.
                Dim first = "$" & Letters(C1) & "$" & R1
                Return If(R1 = R2 AndAlso C1 = C2, first, first & ":$" & Letters(C2) & "$" & R2)
            End Get
        End Property

        ' One cell gives its value; a block gives a 1-based two-dimensional array, and takes one.
        Public Property Value As Object
            Get
                If R1 = R2 AndAlso C1 = C2 Then Return Sheet.Find(R1, C1)?.Value
                Dim values = Array.CreateInstance(GetType(Object), {R2 - R1 + 1, C2 - C1 + 1}, {1, 1})
                For Each entry In Sheet.Stored(R1, C1, R2, C2)
                    values.SetValue(entry.Cell.Value, entry.Row - R1 + 1, entry.Column - C1 + 1)
                Next
                Return values
            End Get
            Set(value As Object)
                Dim block = TryCast(value, Array)
                ' A one-dimensional array is not spread along a row as Excel does; every cell gets
                ' the array object itself.
                If block Is Nothing OrElse block.Rank <> 2 Then
                    ForEachCell(Sub(cell) cell.Value = value)
                    Return
                End If
                ' Cells past the end of a smaller array keep their old values, where Excel fills
                ' them with #N/A.
                For i = 0 To Math.Min(block.GetLength(0), R2 - R1 + 1) - 1
                    For j = 0 To Math.Min(block.GetLength(1), C2 - C1 + 1) - 1
                        Sheet.At(R1 + i, C1 + j).Value = block.GetValue(block.GetLowerBound(0) + i, block.GetLowerBound(1) + j)
                    Next
                Next
            End Set
        End Property

        ' An English-locale Excel separates arguments with ',' and refuses ';'.
        Public WriteOnly Property FormulaR1C1 As String
            Set(value As String)
                If value.Contains(";") Then Throw New ArgumentException("The formula is not valid: " & value)
                ForEachCell(Sub(cell) cell.Value = value)
            End Set
        End Property

        Public WriteOnly Property NumberFormat As Object
            Set(value As Object)
                SetFormat("NumberFormat", value)
            End Set
        End Property

        Public WriteOnly Property VerticalAlignment As Object
            Set(value As Object)
                SetFormat("VerticalAlignment", value)
            End Set
        End Property

        Public WriteOnly Property HorizontalAlignment As Object
            Set(value As Object)
                SetFormat("HorizontalAlignment", value)
            End Set
        End Property

        ' Read back as Excel's signed constant or angle; unset, it reads as xlHorizontal (-4128).
        Public Property Orientation As Object
            Get
                Return Code(GetFormat("Orientation", -4128))
            End Get
            Set(value As Object)
                SetFormat("Orientation", value)
            End Set
        End Property

        Public Property WrapText As Boolean
            Get
                Return CBool(GetFormat("WrapText", False))
            End Get
            Set(value As Boolean)
                SetFormat("WrapText", value)
            End Set
        End Property

        Public ReadOnly Property Font As Font
            Get
                Return New Font(Me, "Font.")
            End Get
        End Property

        Public ReadOnly Property Interior As Interior
            Get
                Return New Interior(Me)
            End Get
        End Property

        Public ReadOnly Property Borders As Borders
            Get
                Return New Borders(Me, {7, 8, 9, 10, 11, 12})
            End Get
        End Property

        Public ReadOnly Property Characters(Start As Integer, Length As Integer) As Characters
            Get
                Return New Characters(Me, "Characters(" & Start & "," & Length & ").")
            End Get
        End Property

        Public Sub BorderAround(LineStyle As Object)
            Columns(1).Borders(7).LineStyle = LineStyle
            Rows(1).Borders(8).LineStyle = LineStyle
            Rows(R2 - R1 + 1).Borders(9).LineStyle = LineStyle
            Columns(C2 - C1 + 1).Borders(10).LineStyle = LineStyle
        End Sub

        Public Sub Merge()
            ' Only tags each cell with the block's address; the other cells keep their values,
            ' while Excel keeps just the upper-left one.
            SetFormat("MergeArea", Address)
        End Sub

        Public Property ColumnWidth As Double
            Get
                Return CDbl(Sheet.Line("C" & C1 & ".ColumnWidth", 8.43))
            End Get
            Set(value As Double)
                For column As Integer = C1 To C2
                    Sheet.Lines("C" & column & ".ColumnWidth") = value
                Next
            End Set
        End Property

        Public Property RowHeight As Double
            Get
                Return CDbl(Sheet.Line("R" & R1 & ".RowHeight", 12.75))
            End Get
            Set(value As Double)
                For row As Integer = R1 To R2
                    Sheet.Lines("R" & row & ".RowHeight") = value
                Next
            End Set
        End Property

        Public Property Hidden As Boolean
            Get
                Return CBool(Sheet.Line(LineNames()(0) & ".Hidden", False))
            End Get
            Set(value As Boolean)
                ' A block that does not span whole rows or columns is taken as its rows here,
                ' where Excel refuses to hide it.
                For Each name In LineNames()
                    Sheet.Lines(name & ".Hidden") = value
                Next
            End Set
        End Property

        ' Columns fit their longest text, rows the most lines of text in them.
        Public Sub AutoFit()
            ' A plain block is fitted by its rows without complaint, whereas Excel's AutoFit fails
            ' unless the range is whole rows or columns.
            For Each name In LineNames()
                Dim extent = Sheet.Extent(name(0) = "C"c, CInt(name.Substring(1)))
                If extent > 0 AndAlso name(0) = "C"c Then Sheet.Lines(name & ".ColumnWidth") = CDbl(extent)
                If extent > 0 AndAlso name(0) = "R"c Then Sheet.Lines(name & ".RowHeight") = 12.75 * extent
            Next
        End Sub

        Public Sub Group()
            ' Levels rise with each call without the limit of eight levels that Excel keeps.
            For Each name In LineNames()
                Sheet.Lines(name & ".OutlineLevel") = CInt(Sheet.Line(name & ".OutlineLevel", 0)) + 1
            Next
        End Sub

        Public Sub AutoOutline()
            ' Only raises a flag; no outline levels are worked out from formulas as Excel does.
            Sheet.AutoOutlined = True
        End Sub

        Public Sub ClearOutline()
            Sheet.AutoOutlined = False
            For Each name In LineNames()
                Sheet.Lines.Remove(name & ".OutlineLevel")
            Next
        End Sub

        Public Sub Clear()
            Sheet.Clear(R1, C1, R2, C2)
        End Sub

        Public Sub ClearContents()
            For Each entry In Sheet.Stored(R1, C1, R2, C2)
                entry.Cell.Value = Nothing
            Next
        End Sub

        Public Sub Copy(Destination As Object)
            Dim target = CType(Destination, Range)
            Sheet.CopyTo(R1, C1, R2, C2, target.Sheet, target.R1, target.C1)
        End Sub

        Public Sub Delete()
            ' Excel picks the direction from the range's shape when Shift is left out; this stub
            ' shifts up unless the range is whole columns.
            Sheet.Move(R1, C1, R2, C2, Not ByColumn(), True)
        End Sub

        ' xlShiftUp -4162, xlShiftToLeft -4159.
        Public Sub Delete(Shift As Object)
            Sheet.Move(R1, C1, R2, C2, Code(Shift) = -4162, True)
        End Sub

        Public Sub Insert()
            ' Likewise shifts down unless the range is whole columns, rather than going by the
            ' range's shape.
            Sheet.Move(R1, C1, R2, C2, Not ByColumn(), False)
        End Sub

        ' xlShiftDown -4121, xlShiftToRight -4161.
        Public Sub Insert(Shift As Object)
            Sheet.Move(R1, C1, R2, C2, Code(Shift) = -4121, False)
        End Sub

        Public Sub Sort(Key1 As Object)
            Sort(Key1, 1)
        End Sub

        ' Orders the rows of the range by the key's column (xlDescending 2 reverses it): numbers
        ' before text, blanks last.
        Public Sub Sort(Key1 As Object, Order1 As Object)
            Dim keyColumn = CType(Key1, Range).C1 - C1, sign = If(Code(Order1) = 2, -1, 1)
            Dim lines = Enumerable.Range(R1, R2 - R1 + 1).Select(Function(row) Enumerable.Range(C1, C2 - C1 + 1).Select(Function(column) Sheet.Find(row, column)).ToArray())
            Dim sorted = lines.OrderBy(Function(line) line(keyColumn)?.Value, Comparer(Of Object).Create(Function(a, b) Compare(a, b, sign))).ToList()
            For i = 0 To sorted.Count - 1
                For j = 0 To C2 - C1
                    Sheet.Cells.Remove(Grid.Key(R1 + i, C1 + j))
                    If sorted(i)(j) IsNot Nothing Then Sheet.Cells(Grid.Key(R1 + i, C1 + j)) = sorted(i)(j)
                Next
            Next
        End Sub

        Private Shared Function Compare(a As Object, b As Object, sign As Integer) As Integer
            If a Is Nothing OrElse b Is Nothing Then Return (a Is Nothing).CompareTo(b Is Nothing)
            Dim aText = TypeOf a Is String, bText = TypeOf b Is String
            If aText <> bText Then Return sign * aText.CompareTo(bText)
            If aText Then Return sign * String.Compare(CStr(a), CStr(b), StringComparison.OrdinalIgnoreCase)
            ' Booleans fall through to here and sort as 1 and 0 among the numbers, where Excel's
            ' ascending order puts them after text.
            Return sign * Convert.ToDouble(a).CompareTo(Convert.ToDouble(b))
        End Function

        Public Sub AddComment()
            ' Replaces any comment already there, where Excel fails on a cell that has one.
            Sheet.At(R1, C1).Note = New Comment()
        End Sub

        Public ReadOnly Property Comment As Comment
            Get
                Return CType(Sheet.Find(R1, C1)?.Note, Comment)
            End Get
        End Property

        Public Sub [Select]()
            ' Activates the sheet first, where Excel fails to select a range on a sheet that isn't
            ' active.
            Sheet.Workbook.ActiveSheet = Sheet
            Sheet.Workbook.Application.Selection = Me
        End Sub
    End Class

    ' The font of a range's cells, or of a span of their text (the prefix names which).
    Public Class Font
        Private ReadOnly _range As Range, _prefix As String

        Public Sub New(range As Range, prefix As String)
            _range = range
            _prefix = prefix
        End Sub

        Public Property Size As Double
            Get
                Return CDbl(_range.GetFormat(_prefix & "Size", 10.0))
            End Get
            Set(value As Double)
                _range.SetFormat(_prefix & "Size", value)
            End Set
        End Property

        Public Property Name As String
            Get
                Return CStr(_range.GetFormat(_prefix & "Name", "Arial"))
            End Get
            Set(value As String)
                _range.SetFormat(_prefix & "Name", value)
            End Set
        End Property

        Public Property Bold As Boolean
            Get
                Return CBool(_range.GetFormat(_prefix & "Bold", False))
            End Get
            Set(value As Boolean)
                _range.SetFormat(_prefix & "Bold", value)
            End Set
        End Property

        Public Property Italic As Boolean
            Get
                Return CBool(_range.GetFormat(_prefix & "Italic", False))
            End Get
            Set(value As Boolean)
                _range.SetFormat(_prefix & "Italic", value)
            End Set
        End Property

        ' Takes True or False and answers with the style: xlUnderlineStyleSingle 2 or
        ' xlUnderlineStyleNone -4142.
        Public Property Underline As Object
            Get
                Return CInt(_range.GetFormat(_prefix & "Underline", -4142))
            End Get
            Set(value As Object)
                _range.SetFormat(_prefix & "Underline", If(CBool(value), 2, -4142))
            End Set
        End Property

        Public Property Superscript As Boolean
            Get
                Return CBool(_range.GetFormat(_prefix & "Superscript", False))
            End Get
            Set(value As Boolean)
                _range.SetFormat(_prefix & "Superscript", value)
            End Set
        End Property

        Public Property Subscript As Boolean
            Get
                Return CBool(_range.GetFormat(_prefix & "Subscript", False))
            End Get
            Set(value As Boolean)
                _range.SetFormat(_prefix & "Subscript", value)
            End Set
        End Property
    End Class

    Public Class Characters
        Private ReadOnly _range As Range, _prefix As String

        Public Sub New(range As Range, prefix As String)
            _range = range
            _prefix = prefix
        End Sub

        Public ReadOnly Property Font As Font
            Get
                Return New Font(_range, _prefix & "Font.")
            End Get
        End Property
    End Class

    Public Class Interior
        Private ReadOnly _range As Range

        Public Sub New(range As Range)
            _range = range
        End Sub

        Public WriteOnly Property ColorIndex As Object
            Set(value As Object)
                _range.SetFormat("Interior.ColorIndex", value)
            End Set
        End Property

        Public WriteOnly Property Pattern As Object
            Set(value As Object)
                _range.SetFormat("Interior.Pattern", value)
            End Set
        End Property
    End Class

    ' One border of a range, or (as Borders) all its edges (7 to 12).
    Public Class Border
        Protected ReadOnly _range As Range, _edges As Integer()

        Public Sub New(range As Range, edges As Integer())
            _range = range
            _edges = edges
        End Sub

        Private Sub SetEdges(name As String, value As Object)
            For Each edge In _edges
                _range.SetFormat("Borders(" & edge & ")." & name, value)
            Next
        End Sub

        Public WriteOnly Property LineStyle As Object
            Set(value As Object)
                SetEdges("LineStyle", value)
            End Set
        End Property

        Public WriteOnly Property Weight As Object
            Set(value As Object)
                SetEdges("Weight", value)
            End Set
        End Property

        Public WriteOnly Property ColorIndex As Object
            Set(value As Object)
                SetEdges("ColorIndex", value)
            End Set
        End Property
    End Class

    ' Item picks one border, which has no Item of its own.
    Public Class Borders
        Inherits Border

        Public Sub New(range As Range, edges As Integer())
            MyBase.New(range, edges)
        End Sub

        Default Public ReadOnly Property Item(Index As Integer) As Border
            Get
                Return New Border(_range, {Index})
            End Get
        End Property
    End Class

    Public Class Comment
        Public Property Visible As Boolean
        Public Property Content As String = ""
        Public ReadOnly Property Shape As New Shape

        Public Function Text(value As String) As String
            Content = value
            Return Content
        End Function
    End Class

    Public Class Shape
        Public ReadOnly Property TextFrame As New TextFrame
    End Class

    Public Class TextFrame
        Public Property AutoSize As Boolean
    End Class
End Namespace
