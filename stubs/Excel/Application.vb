' Excel stand-in: an in-memory application, found by the ProgId "Excel.Application" where no Excel
' exists, with its workbooks, windows, macro project, publishing and names. Only the members that
' the connector's MSO back end calls.
Imports System.IO
Imports System.Reflection
Imports System.Runtime.InteropServices
Imports System.Text.RegularExpressions

Namespace Excel
    <ProgId("Excel.Application")>
    Public Class Application
        Private _selection As Range

        Public Sub New()
            Workbooks = New Workbooks(Me)
        End Sub

        Public ReadOnly Property Workbooks As Workbooks
        Public Property Visible As Boolean
        Public Property ScreenUpdating As Boolean = True
        Public Property DisplayAlerts As Boolean = True
        Public Property ActiveWorkbook As Workbook
        ' The macro that Run last ran (Module.Macro), and the arguments that were not omitted.
        Public Property RunName As String
        Public Property RunArguments As Object()

        Public ReadOnly Property ActiveWindow As Window
            Get
                Return ActiveWorkbook.Window
            End Get
        End Property

        Public Property Selection As Range
            Get
                Return If(_selection, ActiveWorkbook.ActiveSheet.Range("A1"))
            End Get
            Set(value As Range)
                _selection = value
            End Set
        End Property

        Public Sub Quit()
            Workbooks.Items.Clear()
            ActiveWorkbook = Nothing
        End Sub

        ' As Excel, runs only a macro that a module of an open workbook declares.
        Public Function Run(Macro As Object, ParamArray Args() As Object) As Object
            Dim modules = Workbooks.Items.SelectMany(Function(book) book.VBProject.Components)
            Dim holder = modules.FirstOrDefault(Function(component) Regex.IsMatch(component.Code, "\bSub " & CStr(Macro) & "\b"))
            If holder Is Nothing Then Throw New COMException("Cannot run the macro '" & CStr(Macro) & "'.")
            ' The macro's code is never run. Only its qualified name and the passed arguments are
            ' recorded, and Nothing is returned; Excel executes the macro and returns a Function's
            ' result, and a Function also fails the Sub match here.
            RunName = holder.Name & "." & CStr(Macro)
            RunArguments = Array.FindAll(Args, Function(arg) Not TypeOf arg Is Missing)
            Return Nothing
        End Function
    End Class

    Public Class Workbooks
        Private ReadOnly _application As Application

        Public Sub New(application As Application)
            _application = application
        End Sub

        Public ReadOnly Property Items As New List(Of Workbook)

        Public Function Add() As Workbook
            Dim book = New Workbook(_application)
            Items.Add(book)
            _application.ActiveWorkbook = book
            Return book
        End Function

        Public Function Add(Template As Object) As Workbook
            If Not File.Exists(CStr(Template)) Then Throw New FileNotFoundException("Template not found", CStr(Template))
            ' The template's sheets and content are not read; Excel bases the new workbook on the
            ' file.
            Return Add()
        End Function

        Default Public ReadOnly Property Item(Index As Integer) As Workbook
            Get
                Return Items(Index - 1)
            End Get
        End Property

        Public ReadOnly Property Count As Integer
            Get
                Return Items.Count
            End Get
        End Property
    End Class

    Public Class Workbook
        Public Sub New(application As Application)
            Me.Application = application
            Worksheets = New Sheets(Me)
            Window = New Window(Me)
            For i = 1 To 3
                Worksheets.Add(Nothing, If(Worksheets.Count > 0, Worksheets(Worksheets.Count), Nothing))
            Next
            ActiveSheet = Worksheets(1)
        End Sub

        Public ReadOnly Property Application As Application
        Public ReadOnly Property Worksheets As Sheets
        Public ReadOnly Property Window As Window
        Public Property ActiveSheet As Worksheet
        Public Property Saved As Boolean
        Public ReadOnly Property Names As New Names
        Public ReadOnly Property VBProject As New VBProject
        Public ReadOnly Property PublishObjects As New PublishObjects(Me)
    End Class

    Public Class Window
        Private ReadOnly _workbook As Workbook

        Public Sub New(workbook As Workbook)
            _workbook = workbook
        End Sub

        ' Rows above and columns left of the frozen panes; 0 when nothing is frozen.
        Public Property SplitRow As Integer
        Public Property SplitColumn As Integer

        Public ReadOnly Property ActiveSheet As Worksheet
            Get
                Return _workbook.ActiveSheet
            End Get
        End Property

        ' Freezes at the selected cell, as Excel does.
        Public WriteOnly Property FreezePanes As Boolean
            Set(value As Boolean)
                Dim cell = _workbook.Application.Selection
                SplitRow = If(value, cell.R1 - 1, 0)
                SplitColumn = If(value, cell.C1 - 1, 0)
            End Set
        End Property
    End Class

    ' The macro project: VBComponents is the project itself, and each component is its own code module.
    Public Class VBProject
        Public ReadOnly Property Components As New List(Of VBComponent)

        Public ReadOnly Property VBComponents As VBProject
            Get
                Return Me
            End Get
        End Property

        Public Function Add(ComponentType As Integer) As VBComponent
            Dim component = New VBComponent(Me) With {.Type = ComponentType}
            Components.Add(component)
            Return component
        End Function

        Public Sub Remove(Component As VBComponent)
            Components.Remove(Component)
        End Sub
    End Class

    Public Class VBComponent
        Private ReadOnly _project As VBProject
        Private _name As String

        Public Sub New(project As VBProject)
            _project = project
        End Sub

        Public Property Type As Integer

        ' As in Excel, a module's name is unique in its project.
        Public Property Name As String
            Get
                Return _name
            End Get
            Set(value As String)
                If _project.Components.Exists(Function(other) other IsNot Me AndAlso other.Name = value) Then
                    Throw New ArgumentException("Name conflicts with an existing module: " & value)
                End If
                _name = value
            End Set
        End Property
        Public Property Code As String = ""

        Public ReadOnly Property CodeModule As VBComponent
            Get
                Return Me
            End Get
        End Property

        Public Sub AddFromString(Text As String)
            ' The text is appended at the end of the module; Excel inserts it before the module's
            ' first procedure.
            Code &= Text
        End Sub
    End Class

    Public Class PublishObjects
        Private ReadOnly _workbook As Workbook

        Public Sub New(workbook As Workbook)
            _workbook = workbook
        End Sub

        Public ReadOnly Property Items As New List(Of PublishObject)

        Public Function Add(SourceType As Integer, Filename As String, Sheet As String, Source As String, HtmlType As Integer) As PublishObject
            Dim published = New PublishObject With {.Filename = Filename, .Source = _workbook.Worksheets(Sheet).Range(Source)}
            Items.Add(published)
            Return published
        End Function
    End Class

    ' Publish writes the values of the source range as an HTML table.
    Public Class PublishObject
        Public Property Filename As String
        Public Property Source As Range

        Public Sub Publish(Create As Boolean)
            ' Create is ignored and the file is always rewritten; Excel, given False, adds the
            ' item to the existing file.
            File.WriteAllText(Filename, Source.Sheet.Html(Source.R1, Source.C1, Source.R2, Source.C2))
        End Sub
    End Class

    Public Class Names
        Public ReadOnly Property Items As New Dictionary(Of String, Range)

        Public Sub Add(Name As String, RefersTo As Object)
            ' A RefersTo given as formula text such as "=Sheet1!$A$1" fails this cast; Excel
            ' accepts either text or a Range.
            Items(Name) = CType(RefersTo, Range)
        End Sub
    End Class
End Namespace
