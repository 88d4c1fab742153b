' Both spreadsheet stand-ins: the cells of one sheet held in memory by position (1-based, 256
' columns x 65536 rows), their formats and notes, the sizes and flags of its rows and columns, and
' the moves that deleting, inserting, copying and sorting make.
Imports System.Net
Imports System.Text
Imports System.Text.RegularExpressions

Public Class Grid
    Public Const MaxRow As Integer = 65536
    Public Const MaxColumn As Integer = 256

    ' Cells that were written, keyed by position; lines (R5, C3) keep sizes, hiding and outline levels.
    Public Property Cells As New Dictionary(Of Integer, Cell)
    Public ReadOnly Property Lines As New Dictionary(Of String, Object)

    Public Shared Function Key(row As Integer, column As Integer) As Integer
        Return (row - 1) * MaxColumn + column - 1
    End Function

    ' Throws for a block that is not on the sheet, as both programs do.
    Public Shared Sub Check(row1 As Integer, column1 As Integer, row2 As Integer, column2 As Integer)
        If row1 < 1 OrElse column1 < 1 OrElse row2 > MaxRow OrElse column2 > MaxColumn OrElse row1 > row2 OrElse column1 > column2 Then
            Throw New ArgumentException("The range lies outside the sheet")
        End If
    End Sub

    ' Reads "A1", "$A$1:$C$3", "2:5" or "B:D" into first row, first column, last row and last
    ' column; a part without a column spans all columns, one without a row all rows.
    Public Shared Function Parse(address As String) As Integer()
        Dim corners = address.ToUpperInvariant().Split(":"c).Select(Function(part) Regex.Match(part, "^\$?([A-Z]{0,3})\$?([0-9]{0,5})$")).ToList()
        If corners.Count > 2 OrElse corners.Exists(Function(m) Not m.Success OrElse m.Length = 0) Then
            Throw New ArgumentException("Malformed address " & address)
        End If
        Dim first = corners(0), last = corners(corners.Count - 1)
        Return {RowOf(first, 1), ColumnOf(first, 1), RowOf(last, MaxRow), ColumnOf(last, MaxColumn)}
    End Function

    Private Shared Function RowOf(corner As Match, fallback As Integer) As Integer
        Return If(corner.Groups(2).Length = 0, fallback, CInt(corner.Groups(2).Value))
    End Function

    Private Shared Function ColumnOf(corner As Match, fallback As Integer) As Integer
        If corner.Groups(1).Length = 0 Then Return fallback
        Return corner.Groups(1).Value.Aggregate(0, Function(number, letter) number * 26 + AscW(letter) - 64)
    End Function

    Public Function Find(row As Integer, column As Integer) As Cell
        Dim cell As Cell = Nothing
        Cells.TryGetValue(Key(row, column), cell)
        Return cell
    End Function

    Public Function At(row As Integer, column As Integer) As Cell
        Dim cell = Find(row, column)
        If cell Is Nothing Then
            cell = New Cell()
            Cells(Key(row, column)) = cell
        End If
        Return cell
    End Function

    Public Function Line(name As String, fallback As Object) As Object
        Dim value As Object = Nothing
        Return If(Lines.TryGetValue(name, value), value, fallback)
    End Function

    Public Sub SetFormat(row1 As Integer, column1 As Integer, row2 As Integer, column2 As Integer, name As String, value As Object)
        For row As Integer = row1 To row2
            For column As Integer = column1 To column2
                At(row, column).Format(name) = value
            Next
        Next
    End Sub

    Public Function GetFormat(row As Integer, column As Integer, name As String, fallback As Object) As Object
        Dim cell = Find(row, column), value As Object = Nothing
        Return If(cell IsNot Nothing AndAlso cell.Format.TryGetValue(name, value), value, fallback)
    End Function

    ' The written cells inside a block.
    Public Function Stored(row1 As Integer, column1 As Integer, row2 As Integer, column2 As Integer) As List(Of (Row As Integer, Column As Integer, Cell As Cell))
        Return Cells.Select(Function(pair) (Row:=pair.Key \ MaxColumn + 1, Column:=pair.Key Mod MaxColumn + 1, Cell:=pair.Value)).
            Where(Function(entry) entry.Row >= row1 AndAlso entry.Row <= row2 AndAlso entry.Column >= column1 AndAlso entry.Column <= column2).ToList()
    End Function

    ' First row, first column, last row and last column of the cells with content; Nothing when none has.
    Public Function UsedArea() As Integer()
        Dim keys = Cells.Where(Function(pair) pair.Value.Value IsNot Nothing).Select(Function(pair) pair.Key).ToList()
        If keys.Count = 0 Then Return Nothing
        Return {keys.Min(Function(k) k \ MaxColumn) + 1, keys.Min(Function(k) k Mod MaxColumn) + 1, keys.Max(Function(k) k \ MaxColumn) + 1, keys.Max(Function(k) k Mod MaxColumn) + 1}
    End Function

    ' The longest text in a column, or the most lines of text in a row; 0 when it is empty.
    Public Function Extent(byColumn As Boolean, number As Integer) As Integer
        Dim texts = Stored(If(byColumn, 1, number), If(byColumn, number, 1), If(byColumn, MaxRow, number), If(byColumn, number, MaxColumn)).
            Where(Function(entry) entry.Cell.Value IsNot Nothing).Select(Function(entry) Convert.ToString(entry.Cell.Value)).ToList()
        If texts.Count = 0 Then Return 0
        Return texts.Max(Function(text) If(byColumn, text.Length, text.Split(ChrW(10)).Length))
    End Function

    Public Sub Clear(row1 As Integer, column1 As Integer, row2 As Integer, column2 As Integer)
        For Each entry In Stored(row1, column1, row2, column2)
            Cells.Remove(Key(entry.Row, entry.Column))
        Next
    End Sub

    ' Copies the block's cells, values and formats, to the same-sized block at row and column of the target.
    Public Sub CopyTo(row1 As Integer, column1 As Integer, row2 As Integer, column2 As Integer, target As Grid, row As Integer, column As Integer)
        Check(row, column, row + row2 - row1, column + column2 - column1)
        Dim entries = Stored(row1, column1, row2, column2)
        target.Clear(row, column, row + row2 - row1, column + column2 - column1)
        For Each entry In entries
            target.Cells(Key(entry.Row - row1 + row, entry.Column - column1 + column)) = entry.Cell.Clone()
        Next
    End Sub

    ' Moves the cells past the block up (vertical) or left when it is removed, down or right when
    ' as many cells are inserted before it.
    Public Sub Move(row1 As Integer, column1 As Integer, row2 As Integer, column2 As Integer, vertical As Boolean, remove As Boolean)
        Dim first = If(vertical, row1, column1), last = If(vertical, row2, column2), size = last - first + 1
        Dim moved = New Dictionary(Of Integer, Cell)
        For Each pair In Cells
            Dim row = pair.Key \ MaxColumn + 1, column = pair.Key Mod MaxColumn + 1
            Dim along = If(vertical, row, column)
            If If(vertical, column >= column1 AndAlso column <= column2, row >= row1 AndAlso row <= row2) Then
                If remove AndAlso along >= first AndAlso along <= last Then Continue For
                If remove AndAlso along > last Then along -= size
                If Not remove AndAlso along >= first Then along += size
            End If
            If vertical Then row = along Else column = along
            If row <= MaxRow AndAlso column <= MaxColumn Then moved(Key(row, column)) = pair.Value
        Next
        Cells = moved
    End Sub

    ' The block's values as an HTML table, as both programs export it.
    Public Function Html(row1 As Integer, column1 As Integer, row2 As Integer, column2 As Integer) As String
        Dim text = New StringBuilder("<html><body><table>")
        For row As Integer = row1 To row2
            text.Append("<tr>")
            For column As Integer = column1 To column2
                text.Append("<td>").Append(WebUtility.HtmlEncode(Convert.ToString(Find(row, column)?.Value))).Append("</td>")
            Next
            text.Append("</tr>")
        Next
        Return text.Append("</table></body></html>").ToString()
    End Function
End Class

Public Class Cell
    Public Property Value As Object
    Public ReadOnly Property Format As New Dictionary(Of String, Object)
    ' Excel's comment or Calc's annotation.
    Public Property Note As Object

    Public Function Clone() As Cell
        Dim copy = New Cell With {.Value = Value, .Note = Note}
        For Each pair In Format
            copy.Format(pair.Key) = pair.Value
        Next
        Return copy
    End Function
End Class
