' Calc stand-in: a cell or a block of cells on a sheet, with its content, character and cell
' properties and borders, and the columns or rows of a sheet or a block. Formulas are stored as
' text, not evaluated. Only the members that the connector calls, with the casing it uses; where
' the connector sets one type and reads another, the value is converted as the automation bridge
' does.
Imports System.Globalization

Namespace Calc
    Public Class CellRange
        Public Sub New(sheet As Sheet, row1 As Integer, column1 As Integer, row2 As Integer, column2 As Integer)
            Grid.Check(row1, column1, row2, column2)
            Me.Sheet = sheet
            R1 = row1
            C1 = column1
            R2 = row2
            C2 = column2
        End Sub

        ' The block's first and last row and column, 1-based.
        Public ReadOnly Property Sheet As Sheet
        Public ReadOnly Property R1 As Integer
        Public ReadOnly Property C1 As Integer
        Public ReadOnly Property R2 As Integer
        Public ReadOnly Property C2 As Integer

        Private Function Content() As Object
            Return Sheet.Find(R1, C1)?.Value
        End Function

        Private Sub SetFormat(name As String, value As Object)
            Sheet.SetFormat(R1, C1, R2, C2, name, value)
        End Sub

        Private Function GetFormat(name As String, fallback As Object) As Object
            Return Sheet.GetFormat(R1, C1, name, fallback)
        End Function

        Public Function getRangeAddress() As CellRangeAddress
            Return New CellRangeAddress With {.Sheet = Sheet.Index, .StartColumn = C1 - 1, .StartRow = R1 - 1, .EndColumn = C2 - 1, .EndRow = R2 - 1}
        End Function

        Public Function getCellAddress() As CellAddress
            Return New CellAddress With {.Sheet = Sheet.Index, .Column = C1 - 1, .Row = R1 - 1}
        End Function

        Public Function getColumns() As TableLines
            Return New TableLines(Sheet, True, C1, C2)
        End Function

        Public Function getRows() As TableLines
            Return New TableLines(Sheet, False, R1, R2)
        End Function

        ' CellContentType: EMPTY 0, VALUE 1, TEXT 2, FORMULA 3.
        Public Shadows Function [getType]() As Integer
            Dim value = Content()
            If value Is Nothing Then Return 0
            If TypeOf value Is Double Then Return 1
            Return If(CStr(value).StartsWith("="), 3, 2)
        End Function

        Public Function getValue() As Double
            ' A formula cell gives 0.0 here, because formulas are kept as text; Calc returns the
            ' formula's computed value.
            Return If(TypeOf Content() Is Double, CDbl(Content()), 0.0)
        End Function

        Public Function getString() As String
            ' This returns a formula's own text and a number in invariant form; Calc returns the
            ' cell's displayed text, which is a formula's result or a number as its format shows
            ' it.
            Return Convert.ToString(Content(), CultureInfo.InvariantCulture)
        End Function

        Public Function getFormula() As String
            Return getString()
        End Function

        Public Sub setValue(Value As Double)
            Sheet.At(R1, C1).Value = Value
        End Sub

        ' Read as Calc reads typed input: "=..." a formula, a number a value, "" no content, else text.
        Public Sub setFormula(Formula As Object)
            Dim text = Convert.ToString(Formula, CultureInfo.InvariantCulture), number As Double
            Dim isNumber = Not text.StartsWith("=") AndAlso Double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, number)
            Sheet.At(R1, C1).Value = If(text = "", Nothing, If(isNumber, CObj(number), text))
        End Sub

        ' Rows of values: numbers as Double, text and formulas as String, "" for no content.
        Public Function getDataArray() As Object()
            ' Formulas come back as their "=..." text, while Calc's data array holds their
            ' computed results.
            Return Enumerable.Range(R1, R2 - R1 + 1).Select(Function(row) CObj(Enumerable.Range(C1, C2 - C1 + 1).Select(Function(column) If(Sheet.Find(row, column)?.Value, "")).ToArray())).ToArray()
        End Function

        Public Sub setDataArray(Data As Object())
            If Data.Length <> R2 - R1 + 1 OrElse Data.Any(Function(line) CType(line, Object()).Length <> C2 - C1 + 1) Then
                Throw New ArgumentException("The array does not fit the range")
            End If
            For i = 0 To Data.Length - 1
                Dim line = CType(Data(i), Object())
                For j = 0 To line.Length - 1
                    Dim value = line(j)
                    If TypeOf value Is String AndAlso CStr(value) = "" Then value = Nothing
                    ' A string starting with "=" is stored as it is and then reads as a formula
                    ' through getType; Calc's setDataArray puts every string in as text.
                    Sheet.At(R1 + i, C1 + j).Value = If(value Is Nothing OrElse TypeOf value Is String, value, CObj(Convert.ToDouble(value)))
                Next
            Next
        End Sub

        Public Sub Merge(DoMerge As Boolean)
            SetFormat("Merge", DoMerge)
        End Sub

        ' A key of the document's number formats.
        Public WriteOnly Property NumberFormat As Integer
            Set(value As Integer)
                SetFormat("NumberFormat", value)
            End Set
        End Property

        Public WriteOnly Property vertJustify As Integer
            Set(value As Integer)
                SetFormat("vertJustify", value)
            End Set
        End Property

        Public WriteOnly Property horiJustify As Integer
            Set(value As Integer)
                SetFormat("horiJustify", value)
            End Set
        End Property

        Public WriteOnly Property cellBackColor As Integer
            Set(value As Integer)
                SetFormat("cellBackColor", value)
            End Set
        End Property

        Public Property isTextWrapped As Object
            Get
                Return CBool(GetFormat("isTextWrapped", False))
            End Get
            Set(value As Object)
                SetFormat("isTextWrapped", Convert.ToBoolean(value))
            End Set
        End Property

        Public Property charHeight As Object
            Get
                Return CSng(GetFormat("charHeight", 10.0F))
            End Get
            Set(value As Object)
                SetFormat("charHeight", Convert.ToSingle(value))
            End Set
        End Property

        Public Property charWeight As Single
            Get
                Return CSng(GetFormat("charWeight", 100.0F))
            End Get
            Set(value As Single)
                SetFormat("charWeight", value)
            End Set
        End Property

        ' FontSlant: NONE 0, OBLIQUE 1, ITALIC 2.
        Public Property charPosture As Integer
            Get
                Return CInt(GetFormat("charPosture", 0))
            End Get
            Set(value As Integer)
                SetFormat("charPosture", value)
            End Set
        End Property

        Public Property charUnderline As Short
            Get
                Return CShort(GetFormat("charUnderline", 0S))
            End Get
            Set(value As Short)
                SetFormat("charUnderline", value)
            End Set
        End Property

        Public Property charFontName As String
            Get
                Return CStr(GetFormat("charFontName", "Liberation Sans"))
            End Get
            Set(value As String)
                SetFormat("charFontName", value)
            End Set
        End Property

        ' A struct in UNO: reading gives a copy, and a change shows only once it is set back.
        Public Property tableBorder As TableBorder
            Get
                Return CType(GetFormat("tableBorder", New TableBorder()), TableBorder).Clone()
            End Get
            Set(value As TableBorder)
                SetFormat("tableBorder", value.Clone())
            End Set
        End Property

        ' The cell's annotation, empty until it is written.
        Public Function getAnnotation() As Annotation
            Dim cell = Sheet.At(R1, C1)
            If cell.Note Is Nothing Then cell.Note = New Annotation()
            Return CType(cell.Note, Annotation)
        End Function
    End Class

    ' Columns (or rows) First to Last of a sheet or a block, 1-based; one of them stands for a
    ' single column (row). Widths and heights are in 1/100 mm.
    Public Class TableLines
        Private ReadOnly _sheet As Sheet, _columns As Boolean

        Public Sub New(sheet As Sheet, columns As Boolean, first As Integer, last As Integer)
            _sheet = sheet
            _columns = columns
            Me.First = first
            Me.Last = last
        End Sub

        Public ReadOnly Property First As Integer
        Public ReadOnly Property Last As Integer

        Private Iterator Function Names() As IEnumerable(Of String)
            For number = First To Last
                Yield If(_columns, "C", "R") & number
            Next
        End Function

        Private Sub SetAll(name As String, value As Object)
            For Each line In Names()
                _sheet.Lines(line & "." & name) = value
            Next
        End Sub

        Public Function getCount() As Integer
            Return Last - First + 1
        End Function

        Public ReadOnly Property Count As Integer
            Get
                Return getCount()
            End Get
        End Property

        Public Function getByIndex(Index As Integer) As TableLines
            If Index < 0 OrElse Index >= getCount() Then Throw New ArgumentOutOfRangeException(NameOf(Index))
            Return New TableLines(_sheet, _columns, First + Index, First + Index)
        End Function

        Public Function getByName(Name As String) As TableLines
            Dim column = Grid.Parse(Name)(1)
            Return New TableLines(_sheet, True, column, column)
        End Function

        ' Whole columns (rows) are inserted or removed at the position counted from First.
        Public Sub insertByIndex(Index As Integer, Count As Integer)
            Shift(Index, Count, False)
        End Sub

        Public Sub removeByIndex(Index As Integer, Count As Integer)
            Shift(Index, Count, True)
        End Sub

        Private Sub Shift(index As Integer, count As Integer, remove As Boolean)
            Dim first = Me.First + index, last = Me.First + index + count - 1
            If _columns Then _sheet.Move(1, first, Grid.MaxRow, last, False, remove) Else _sheet.Move(first, 1, last, Grid.MaxColumn, True, remove)
        End Sub

        Public Property width As Integer
            Get
                Return CInt(_sheet.Line(Names().First() & ".width", 2258))
            End Get
            Set(value As Integer)
                SetAll("width", value)
            End Set
        End Property

        Public Property height As Integer
            Get
                Return CInt(_sheet.Line(Names().First() & ".height", 452))
            End Get
            Set(value As Integer)
                SetAll("height", value)
            End Set
        End Property

        ' Fits each column to its longest text (2 mm a character), each row to its lines of text.
        Public WriteOnly Property optimalWidth As Boolean
            Set(value As Boolean)
                For number = First To Last
                    Dim extent = _sheet.Extent(True, number)
                    If value AndAlso extent > 0 Then _sheet.Lines("C" & number & ".width") = 200 * extent
                Next
            End Set
        End Property

        Public WriteOnly Property optimalHeight As Boolean
            Set(value As Boolean)
                For number = First To Last
                    Dim extent = _sheet.Extent(False, number)
                    If value AndAlso extent > 0 Then _sheet.Lines("R" & number & ".height") = 452 * extent
                Next
            End Set
        End Property
    End Class

    Public Class TableBorder
        Public Property leftLine As New BorderLine
        Public Property topLine As New BorderLine
        Public Property bottomLine As New BorderLine
        Public Property rightLine As New BorderLine
        Public Property verticalLine As New BorderLine
        Public Property horizontalLine As New BorderLine

        Public Function Clone() As TableBorder
            Return New TableBorder With {.leftLine = leftLine.Clone(), .topLine = topLine.Clone(), .bottomLine = bottomLine.Clone(),
                .rightLine = rightLine.Clone(), .verticalLine = verticalLine.Clone(), .horizontalLine = horizontalLine.Clone()}
        End Function
    End Class

    Public Class BorderLine
        Private _width As Short

        Public Property color As Integer

        Public Property innerLineWidth As Object
            Get
                Return _width
            End Get
            Set(value As Object)
                _width = Convert.ToInt16(value)
            End Set
        End Property

        Public Function Clone() As BorderLine
            Return CType(MemberwiseClone(), BorderLine)
        End Function
    End Class
End Namespace
