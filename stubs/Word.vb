' Word stand-in: a document that keeps the text of the files inserted into it, as SaveToWord's
' caller hands in a Word document.
Imports System.IO

Public Class WordDocument
    Public Property Text As String = ""

    Public Sub InsertFile(FileName As String)
        Text &= File.ReadAllText(FileName)
    End Sub
End Class
