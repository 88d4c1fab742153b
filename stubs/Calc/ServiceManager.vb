' Calc stand-in: the UNO service manager, found by the ProgId "com.sun.star.ServiceManager" where
' no Calc exists, with the desktop and its spreadsheet documents, their controller, frame and
' window, number formats, the dispatches GoToCell and SaveAs, and UNO's enums looked up through
' CoreReflection. Only the members that the connector calls, with the casing it uses.
Imports System.IO
Imports System.Runtime.InteropServices

Namespace Calc
    <ProgId("com.sun.star.ServiceManager")>
    Public Class ServiceManager
        Public ReadOnly Property Desktop As New Desktop

        Public Function createinstance(ServiceName As String) As Object
            Select Case ServiceName
                Case "com.sun.star.frame.Desktop" : Return Desktop
                Case "com.sun.star.frame.DispatchHelper" : Return New DispatchHelper()
                Case "com.sun.star.reflection.CoreReflection" : Return New CoreReflection()
            End Select
            Throw New ArgumentException("No service " & ServiceName)
        End Function

        Public Function Bridge_GetStruct(StructName As String) As Object
            If StructName <> "com.sun.star.beans.PropertyValue" Then Throw New ArgumentException("No struct " & StructName)
            Return New PropertyValue()
        End Function

        ' The local path of a "file:///" URL.
        Friend Shared Function LocalPath(URL As String) As String
            If Not URL.StartsWith("file:///") Then Throw New IOException("Not a file URL: " & URL)
            Return URL.Substring("file:///".Length)
        End Function
    End Class

    Public Class PropertyValue
        Public Property Name As String
        Public Property Value As Object
    End Class

    Public Class Desktop
        Public ReadOnly Property Components As New List(Of Document)

        ' A new spreadsheet for "private:factory/scalc"; a file opened as a template gives a new
        ' untitled one too.
        Public Function loadComponentFromUrl(URL As String, TargetFrameName As String, SearchFlags As Integer, Arguments As Object()) As Document
            If URL <> "private:factory/scalc" AndAlso Not File.Exists(ServiceManager.LocalPath(URL)) Then
                Throw New IOException("Cannot load " & URL)
            End If
            ' The file's contents are never read. Each call gives a new document with three empty
            ' sheets, and the frame name, search flags and arguments such as Hidden are ignored;
            ' Calc loads the file.
            Dim document = New Document()
            Components.Add(document)
            Return document
        End Function
    End Class

    Public Class Document
        Public Sub New()
            Sheets = New Sheets(Me)
            For i = 1 To 3
                Sheets.insertNewByName("Sheet" & i, i - 1)
            Next
            Controller = New Controller(Me)
        End Sub

        Public ReadOnly Property Sheets As Sheets
        Public ReadOnly Property Controller As Controller
        Public Property Selection As CellRange
        Public ReadOnly Property CharLocale As New Locale
        Public ReadOnly Property NumberFormats As New NumberFormats

        Public Function getSheets() As Sheets
            Return Sheets
        End Function

        Public Function getCurrentController() As Controller
            Return Controller
        End Function

        Public Function getNumberFormats() As NumberFormats
            Return NumberFormats
        End Function
    End Class

    Public Class Locale
        Public Property Language As String = "en"
        Public Property Country As String = "US"
    End Class

    ' The document's number formats: the built-in codes, keyed by their position.
    Public Class NumberFormats
        Public ReadOnly Property Codes As New List(Of String) From {"General", "0", "0.00", "#,##0", "#,##0.00", "0%", "0.00%", "0.00E+00", "@"}

        Public Function queryKey(Format As String, Locale As Object, Scan As Boolean) As Integer
            ' Locale and Scan are ignored, and the key is the code's position in Codes. Calc
            ' numbers its formats its own way per locale, so these keys need not match its keys.
            Return Codes.IndexOf(Format)
        End Function
    End Class

    Public Class Controller
        Public Sub New(document As Document)
            Frame = New Frame(document)
            ActiveSheet = document.Sheets.getByIndex(0)
        End Sub

        Public ReadOnly Property Frame As Frame
        Public Property ActiveSheet As Sheet
        ' The rows above and the columns left of the frozen panes.
        Public Property FrozenRows As Integer
        Public Property FrozenColumns As Integer

        Public Function getFrame() As Frame
            Return Frame
        End Function

        Public Sub freezeAtPosition(Columns As Integer, Rows As Integer)
            FrozenColumns = Columns
            FrozenRows = Rows
        End Sub
    End Class

    Public Class Frame
        Public Sub New(document As Document)
            Me.Document = document
        End Sub

        Public ReadOnly Property Document As Document
        Public ReadOnly Property Window As New ContainerWindow

        Public Function getContainerWindow() As ContainerWindow
            Return Window
        End Function
    End Class

    Public Class ContainerWindow
        Public Property Visible As Boolean
        Public Property Enable As Boolean = True

        Public Sub setVisible(Visible As Boolean)
            Me.Visible = Visible
        End Sub
    End Class

    ' GoToCell selects ToPoint on the active sheet; SaveAs with SelectionOnly writes the
    ' selection's values as an HTML table to the file of URL.
    Public Class DispatchHelper
        Public Function executeDispatch(Frame As Object, URL As String, TargetFrameName As String, SearchFlags As Integer, Arguments As Object()) As Object
            Dim document = CType(Frame, Frame).Document
            Dim properties = Arguments.Cast(Of PropertyValue)().ToDictionary(Function(p) p.Name, Function(p) p.Value)
            Select Case URL
                Case ".uno:GoToCell"
                    document.Selection = document.Controller.ActiveSheet.getCellRangeByName(CStr(properties("ToPoint")))
                Case ".uno:SaveAs"
                    If Not CBool(properties("SelectionOnly")) Then Throw New NotSupportedException("The stand-in saves a selection only")
                    Dim selected = document.Selection
                    ' FilterName and the other arguments are not read, and the file always gets an
                    ' HTML table of values, whatever filter Calc would apply.
                    File.WriteAllText(ServiceManager.LocalPath(CStr(properties("URL"))), selected.Sheet.Html(selected.R1, selected.C1, selected.R2, selected.C2))
                Case Else
                    Throw New NotSupportedException("No dispatch " & URL)
            End Select
            Return Nothing
        End Function
    End Class

    ' UNO's enums that the connector asks for, each value its position in the list.
    Public Class CoreReflection
        Private Shared ReadOnly Enums As New Dictionary(Of String, String()) From {
            {"com.sun.star.table.CellVertJustify", {"STANDARD", "TOP", "CENTER", "BOTTOM"}},
            {"com.sun.star.table.CellHoriJustify", {"STANDARD", "LEFT", "CENTER", "RIGHT"}},
            {"com.sun.star.sheet.CellDeleteMode", {"NONE", "UP", "LEFT", "ROWS", "COLUMNS"}},
            {"com.sun.star.sheet.CellInsertMode", {"NONE", "DOWN", "RIGHT", "ROWS", "COLUMNS"}},
            {"com.sun.star.table.TableOrientation", {"ROWS", "COLUMNS"}},
            {"com.sun.star.awt.FontSlant", {"NONE", "OBLIQUE", "ITALIC"}}}

        Public Function forName(TypeName As String) As EnumType
            Return New EnumType(Enums(TypeName))
        End Function
    End Class

    Public Class EnumType
        Private ReadOnly _names As String()

        Public Sub New(names As String())
            _names = names
        End Sub

        Public Function getField(Name As String) As EnumField
            Dim value = Array.IndexOf(_names, Name)
            If value < 0 Then Throw New ArgumentException("No field " & Name)
            Return New EnumField(value)
        End Function
    End Class

    Public Class EnumField
        Private ReadOnly _value As Integer

        Public Sub New(value As Integer)
            _value = value
        End Sub

        Public Function [get](Optional obj As Object = Nothing) As Object
            Return _value
        End Function
    End Class
End Namespace
