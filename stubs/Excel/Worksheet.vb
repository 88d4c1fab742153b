' Excel stand-in: the sheets of a workbook, a sheet's cells and lines held in memory, and its page
' setup, outline, page breaks and hyperlinks. Only the members that the connector calls.

Namespace Excel
    Public Class Sheets
        Private ReadOnly _workbook As Workbook
        Private _created As Integer

        Public Sub New(workbook As Workbook)
            _workbook = workbook
        End Sub

        Public ReadOnly Property Items As New List(Of Worksheet)

        Public Function Add() As Worksheet
            Return Add(Nothing, Nothing)
        End Function

        Public Function Add(Before As Object) As Worksheet
            Return Add(Before, Nothing)
        End Function

        Public Function Add(Before As Object, After As Object) As Worksheet
            _created += 1
            Return Place(New Worksheet(_workbook, "Sheet" & _created), Before, After)
        End Function

        ' Puts the sheet before Before, after After, or else before the active sheet, and activates it.
        Friend Function Place(sheet As Worksheet, Before As Object, After As Object) As Worksheet
            Dim position = If(_workbook.ActiveSheet Is Nothing, Items.Count, Items.IndexOf(_workbook.ActiveSheet))
            If TypeOf Before Is Worksheet Then position = Items.IndexOf(CType(Before, Worksheet))
            If TypeOf After Is Worksheet Then position = Items.IndexOf(CType(After, Worksheet)) + 1
            Items.Insert(position, sheet)
            _workbook.ActiveSheet = sheet
            Return sheet
        End Function

        Default Public ReadOnly Property Item(Index As Object) As Worksheet
            Get
                If TypeOf Index Is String Then
                    Dim found = Items.Find(Function(sheet) String.Equals(sheet.Name, CStr(Index), StringComparison.OrdinalIgnoreCase))
                    If found Is Nothing Then Throw New ArgumentException("No sheet named " & CStr(Index))
                    Return found
                End If
                Return Items(CInt(Index) - 1)
            End Get
        End Property

        Public ReadOnly Property Count As Integer
            Get
                Return Items.Count
            End Get
        End Property
    End Class

    Public Class Worksheet
        Inherits Grid
        Private _name As String

        Public Sub New(workbook As Workbook, name As String)
            Me.Workbook = workbook
            _name = name
            All = New Range(Me, 1, 1, MaxRow, MaxColumn)
        End Sub

        Public ReadOnly Property Workbook As Workbook
        ' The whole sheet as one range, through which Range, Rows and Columns are reached.
        Public ReadOnly Property All As Range
        Public Property [Protected] As Boolean
        Public Property Password As String
        Public Property AutoOutlined As Boolean
        Public ReadOnly Property PageSetup As New PageSetup
        Public ReadOnly Property Outline As New Outline
        Public ReadOnly Property HPagebreaks As New HPagebreaks
        Public ReadOnly Property Hyperlinks As New Hyperlinks

        Public Property Name As String
            Get
                Return _name
            End Get
            Set(value As String)
                ' Only a clash with another sheet's name is refused; Excel also refuses names over
                ' 31 characters or containing characters such as : \ / ? * [ ].
                If Workbook.Worksheets.Items.Exists(Function(sheet) sheet IsNot Me AndAlso String.Equals(sheet.Name, value, StringComparison.OrdinalIgnoreCase)) Then
                    Throw New ArgumentException("A sheet named " & value & " exists")
                End If
                _name = value
            End Set
        End Property

        Public Overloads ReadOnly Property Columns As Range
            Get
                Return All.Columns
            End Get
        End Property

        Public Overloads ReadOnly Property Columns(Index As Object) As Range
            Get
                Return All.Columns(Index)
            End Get
        End Property

        Public Overloads ReadOnly Property Rows As Range
            Get
                Return All.Rows
            End Get
        End Property

        Public Overloads ReadOnly Property Rows(Index As Object) As Range
            Get
                Return All.Rows(Index)
            End Get
        End Property

        Public ReadOnly Property Range(Cell1 As Object, Optional Cell2 As Object = Nothing) As Range
            Get
                Return All.Range(Cell1, Cell2)
            End Get
        End Property

        ' The block from the first to the last cell with content; A1 on an empty sheet.
        Public ReadOnly Property UsedRange As Range
            Get
                ' Cells that only carry formats don't count, though Excel's UsedRange takes them
                ' in.
                Dim used = If(UsedArea(), {1, 1, 1, 1})
                Return New Range(Me, used(0), used(1), used(2), used(3))
            End Get
        End Property

        Public ReadOnly Property Index As Integer
            Get
                Return Workbook.Worksheets.Items.IndexOf(Me) + 1
            End Get
        End Property

        Public ReadOnly Property [Next] As Worksheet
            Get
                Return If(Index < Workbook.Worksheets.Count, Workbook.Worksheets(Index + 1), Nothing)
            End Get
        End Property

        Public Sub Copy(Before As Object, After As Object)
            ' The copy is named with (2) even if that name is taken, and with neither Before nor
            ' After it lands before the active sheet, where Excel puts it in a new workbook.
            Dim copied = New Worksheet(Workbook, Name & " (2)")
            CopyTo(1, 1, MaxRow, MaxColumn, copied, 1, 1)
            Workbook.Worksheets.Place(copied, Before, After)
        End Sub

        Public Sub Delete()
            Workbook.Worksheets.Items.Remove(Me)
            If Workbook.ActiveSheet Is Me Then Workbook.ActiveSheet = Workbook.Worksheets(1)
        End Sub

        Public Sub Protect()
            ' Only sets the flag; writes to cells still go through, where Excel refuses changes to
            ' locked cells of a protected sheet.
            [Protected] = True
        End Sub

        Public Sub Protect(Password As Object)
            [Protected] = True
            Me.Password = CStr(Password)
        End Sub

        Public Sub [Select]()
            Workbook.ActiveSheet = Me
        End Sub

        Public Sub Activate()
            Workbook.ActiveSheet = Me
        End Sub
    End Class

    Public Class PageSetup
        Public Property LeftMargin As Double = 54.0
        Public Property PrintTitleRows As String = ""
        Public Property Orientation As Object = 1
    End Class

    Public Class Outline
        Public Property AutomaticStyles As Boolean
    End Class

    Public Class HPagebreaks
        ' The rows that a page break stands above.
        Public ReadOnly Property Rows As New List(Of Integer)

        Public Sub Add(Before As Object)
            Rows.Add(CType(Before, Range).R1)
        End Sub
    End Class

    Public Class Hyperlinks
        ' Anchor address, address and sub-address of each link.
        Public ReadOnly Property Items As New List(Of String())

        Public Sub Add(Anchor As Object, Address As String, SubAddress As String)
            Items.Add({CType(Anchor, Range).Address, Address, SubAddress})
        End Sub
    End Class
End Namespace
