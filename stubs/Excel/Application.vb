' Stand-in for the spreadsheet program's application object. The writers create it by its ProgID
' and call it late-bound; it keeps workbooks, sheets and cell values in memory.
Imports System.Runtime.InteropServices

<ComVisible(True), ProgId("Excel.Application")>
Public Class Application
    Public ReadOnly Property Workbooks As New Workbooks(Me)
    Public Property Visible As Boolean
    Public Property DisplayAlerts As Boolean = True
    Public Property SheetsInNewWorkbook As Integer = 1
    ' 51 is the xlsx workbook format; the stand-in saves every format as plain text.
    Public ReadOnly Property DefaultSaveFormat As Integer = 51
    Public ReadOnly Property Version As String = "16.0"

    Public Sub Quit()
        Workbooks.Books.Clear()
    End Sub
End Class

<ComVisible(True)>
Public Class Workbooks
    Private ReadOnly app As Application
    Friend ReadOnly Books As New List(Of Workbook)

    Friend Sub New(app As Application)
        Me.app = app
    End Sub

    Public Function Add() As Workbook
        Dim book As New Workbook(Me, app.SheetsInNewWorkbook)
        Books.Add(book)
        Return book
    End Function
End Class
