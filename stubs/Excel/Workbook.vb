' Stand-in for the spreadsheet program's workbook and its sheet collection. Save writes each
' sheet's cells to the file given to SaveAs as plain text: the sheet's name on a line, then one
' tab-separated line per row.
Imports System.Globalization
Imports System.IO
Imports System.Runtime.InteropServices
Imports System.Text

<ComVisible(True)>
Public Class Workbook
    Private ReadOnly books As Workbooks
    Private fullName As String
    Public ReadOnly Property Worksheets As Sheets

    Friend Sub New(books As Workbooks, sheetCount As Integer)
        Me.books = books
        Worksheets = New Sheets(sheetCount)
    End Sub

    ' The file format is not kept: every file is written plainly.
    Public Sub SaveAs(Filename As Object, Optional FileFormat As Object = Nothing, Optional Password As Object = Nothing,
                      Optional WriteResPassword As Object = Nothing, Optional ReadOnlyRecommended As Object = Nothing,
                      Optional CreateBackup As Object = Nothing, Optional AccessMode As Object = Nothing,
                      Optional ConflictResolution As Object = Nothing, Optional AddToMru As Object = Nothing,
                      Optional TextCodepage As Object = Nothing, Optional TextVisualLayout As Object = Nothing,
                      Optional Local As Object = Nothing)
        fullName = CStr(Filename)
        Save()
    End Sub

    Public Sub Save()
        Dim text As New StringBuilder()
        For Each sheet As Worksheet In Worksheets.List
            text.AppendLine(sheet.Name)
            Dim rowEnd As Integer = 0, colEnd As Integer = 0
            For Each cell As Tuple(Of Integer, Integer) In sheet.Values.Keys
                rowEnd = Math.Max(rowEnd, cell.Item1)
                colEnd = Math.Max(colEnd, cell.Item2)
            Next
            For row As Integer = 1 To rowEnd
                Dim cells(colEnd - 1) As String
                For col As Integer = 1 To colEnd
                    Dim value As Object = Nothing
                    sheet.Values.TryGetValue(Tuple.Create(row, col), value)
                    cells(col - 1) = Convert.ToString(value, CultureInfo.InvariantCulture)
                Next
                text.AppendLine(String.Join(vbTab, cells))
            Next
        Next
        File.WriteAllText(fullName, text.ToString())
    End Sub

    ' Closing drops the workbook without saving it; the writers save before they close.
    Public Sub Close(Optional SaveChanges As Object = Nothing, Optional Filename As Object = Nothing,
                     Optional RouteWorkbook As Object = Nothing)
        books.Books.Remove(Me)
    End Sub
End Class

<ComVisible(True)>
Public Class Sheets
    Friend ReadOnly List As New List(Of Worksheet)
    Private sheetsMade As Integer

    Friend Sub New(count As Integer)
        For i As Integer = 1 To count
            List.Add(NewSheet())
        Next
    End Sub

    Private Function NewSheet() As Worksheet
        sheetsMade += 1
        Return New Worksheet(Me, "Sheet" & sheetsMade)
    End Function

    ' A new sheet goes before the active one, which in a new workbook is the first.
    Public Function Add() As Worksheet
        Dim sheet As Worksheet = NewSheet()
        List.Insert(0, sheet)
        Return sheet
    End Function

    ' By name, by position counted from 1, or by an array of names, which gives those sheets.
    Public ReadOnly Property Item(index As Object) As Object
        Get
            If TypeOf index Is Array Then
                Dim selected As New Sheets(0)
                For Each name As Object In DirectCast(index, Array)
                    selected.List.Add(DirectCast(Item(name), Worksheet))
                Next
                Return selected
            End If
            If TypeOf index Is String Then
                Return List.Find(Function(s) String.Equals(s.Name, CStr(index), StringComparison.OrdinalIgnoreCase))
            End If
            Return List(CInt(index) - 1)
        End Get
    End Property

    ' Deletes these sheets from their workbook.
    Public Sub Delete()
        For Each sheet As Worksheet In List.ToArray()
            sheet.Delete()
        Next
    End Sub
End Class
