' Calc stand-in: a document's sheets, a sheet with its cells held in memory (positions 0-based, as
' UNO gives them), its cursor, annotations and the address structs. Only the members that the
' connector calls, with the casing it uses.
Namespace Calc
    Public Class Sheets
        Private ReadOnly _document As Document

        Public Sub New(document As Document)
            _document = document
        End Sub

        Public ReadOnly Property Items As New List(Of Sheet)

        Public Sub insertNewByName(Name As String, Position As Integer)
            If Items.Exists(Function(sheet) sheet.Name = Name) Then Throw New ArgumentException("A sheet named " & Name & " exists")
            Items.Insert(Position, New Sheet(Me, Name))
        End Sub

        Public Function getByIndex(Index As Integer) As Sheet
            Return Items(Index)
        End Function

        Public Function getByName(Name As String) As Sheet
            Dim found = Items.Find(Function(sheet) sheet.Name = Name)
            If found Is Nothing Then Throw New ArgumentException("No sheet named " & Name)
            Return found
        End Function

        Public Function getCount() As Integer
            Return Items.Count
        End Function

        Public ReadOnly Property Count As Integer
            Get
                Return Items.Count
            End Get
        End Property

        Public Sub copyByName(Name As String, CopyName As String, Position As Integer)
            insertNewByName(CopyName, Position)
            Dim source = getByName(Name)
            source.CopyTo(1, 1, Grid.MaxRow, Grid.MaxColumn, Items(Position), 1, 1)
            For Each pair In source.Lines
                Items(Position).Lines(pair.Key) = pair.Value
            Next
        End Sub

        Public Sub removeByName(Name As String)
            Items.Remove(getByName(Name))
        End Sub
    End Class

    Public Class Sheet
        Inherits Grid

        Public Sub New(sheets As Sheets, name As String)
            Me.Sheets = sheets
            Me.Name = name
        End Sub

        Public ReadOnly Property Sheets As Sheets
        Public Property Name As String

        Public ReadOnly Property Index As Short
            Get
                Return CShort(Sheets.Items.IndexOf(Me))
            End Get
        End Property

        Private Function Whole() As CellRange
            Return New CellRange(Me, 1, 1, MaxRow, MaxColumn)
        End Function

        Public Function getRangeAddress() As CellRangeAddress
            Return Whole().getRangeAddress()
        End Function

        Public Function getColumns() As TableLines
            Return Whole().getColumns()
        End Function

        Public Function getRows() As TableLines
            Return Whole().getRows()
        End Function

        Public Function getCellByPosition(Column As Integer, Row As Integer) As CellRange
            Return New CellRange(Me, Row + 1, Column + 1, Row + 1, Column + 1)
        End Function

        Public Function getCellRangeByPosition(Left As Integer, Top As Integer, Right As Integer, Bottom As Integer) As CellRange
            Return New CellRange(Me, Top + 1, Left + 1, Bottom + 1, Right + 1)
        End Function

        Public Function getCellRangeByName(Range As String) As CellRange
            Dim corners = Parse(Range)
            Return New CellRange(Me, corners(0), corners(1), corners(2), corners(3))
        End Function

        Public Function createCursor() As Cursor
            Return New Cursor(Me)
        End Function

        Public Function getAnnotations() As Annotations
            Return New Annotations(Me)
        End Function

        ' Raises the outline level of the rows (TableOrientation ROWS 0) or columns (COLUMNS 1) of the block.
        Public Sub group(Range As CellRangeAddress, Orientation As Integer)
            Dim first = If(Orientation = 0, Range.StartRow, Range.StartColumn), last = If(Orientation = 0, Range.EndRow, Range.EndColumn)
            For number = first + 1 To last + 1
                Dim name = If(Orientation = 0, "R", "C") & number & ".OutlineLevel"
                Lines(name) = CInt(Line(name, 0)) + 1
            Next
        End Sub

        Public Sub copyRange(Destination As CellAddress, Source As CellRangeAddress)
            Sheets.getByIndex(Source.Sheet).CopyTo(Source.StartRow + 1, Source.StartColumn + 1, Source.EndRow + 1, Source.EndColumn + 1, Me, Destination.Row + 1, Destination.Column + 1)
        End Sub

        ' CellDeleteMode: NONE 0 (the block is only emptied), UP 1, LEFT 2, ROWS 3, COLUMNS 4.
        Public Sub removeRange(Range As CellRangeAddress, Mode As Integer)
            Shift(Range, Mode, True)
        End Sub

        ' CellInsertMode: NONE 0 (nothing moves), DOWN 1, RIGHT 2, ROWS 3, COLUMNS 4.
        Public Sub insertCells(Range As CellRangeAddress, Mode As Integer)
            Shift(Range, Mode, False)
        End Sub

        Private Sub Shift(range As CellRangeAddress, mode As Integer, remove As Boolean)
            Dim row1 = range.StartRow + 1, column1 = range.StartColumn + 1, row2 = range.EndRow + 1, column2 = range.EndColumn + 1
            If mode = 3 Then column1 = 1 : column2 = MaxColumn
            If mode = 4 Then row1 = 1 : row2 = MaxRow
            If mode = 0 AndAlso remove Then Clear(row1, column1, row2, column2)
            If mode <> 0 Then Move(row1, column1, row2, column2, mode = 1 OrElse mode = 3, remove)
        End Sub
    End Class

    ' A cursor over a sheet, moved to the start and the end of the cells with content (A1 on an empty sheet).
    Public Class Cursor
        Private ReadOnly _sheet As Sheet
        Private _start As Integer() = {1, 1}
        Private _end As Integer() = {Grid.MaxRow, Grid.MaxColumn}

        Public Sub New(sheet As Sheet)
            _sheet = sheet
        End Sub

        Private Function Used() As Integer()
            Return If(_sheet.UsedArea(), {1, 1, 1, 1})
        End Function

        Public Sub gotoStartOfUsedArea(Expand As Boolean)
            _start = {Used()(0), Used()(1)}
            If Not Expand Then _end = _start
        End Sub

        Public Sub gotoEndOfUsedArea(Expand As Boolean)
            _end = {Used()(2), Used()(3)}
            If Not Expand Then _start = _end
        End Sub

        Public Function getRangeAddress() As CellRangeAddress
            Return New CellRange(_sheet, _start(0), _start(1), _end(0), _end(1)).getRangeAddress()
        End Function
    End Class

    Public Class Annotations
        Private ReadOnly _sheet As Sheet

        Public Sub New(sheet As Sheet)
            _sheet = sheet
        End Sub

        Public Sub insertNew(Position As CellAddress, Text As String)
            _sheet.At(Position.Row + 1, Position.Column + 1).Note = New Annotation With {.String = Text}
        End Sub
    End Class

    Public Class Annotation
        Public Property IsVisible As Boolean
        Public Property [String] As String = ""
    End Class

    Public Class CellRangeAddress
        Public Property Sheet As Short
        Public Property StartColumn As Integer
        Public Property StartRow As Integer
        Public Property EndColumn As Integer
        Public Property EndRow As Integer
    End Class

    Public Class CellAddress
        Public Property Sheet As Short
        Public Property Column As Integer
        Public Property Row As Integer
    End Class
End Namespace
