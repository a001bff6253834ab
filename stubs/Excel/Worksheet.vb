' Stand-in for the spreadsheet program's worksheet and cell ranges: cell values are kept by row and
' column, both counted from 1.
Imports System.Runtime.InteropServices

<ComVisible(True)>
Public Class Worksheet
    Private ReadOnly sheets As Sheets
    Friend ReadOnly Values As New Dictionary(Of Tuple(Of Integer, Integer), Object)
    Public Property Name As String

    Friend Sub New(sheets As Sheets, name As String)
        Me.sheets = sheets
        Me.Name = name
    End Sub

    Public ReadOnly Property Cells(row As Integer, col As Integer) As Range
        Get
            Return New Range(Me, row, col, row, col)
        End Get
    End Property

    ' The block spanning both corner cells.
    Public ReadOnly Property Range(cell1 As Object, cell2 As Object) As Range
        Get
            Dim first As Range = DirectCast(cell1, Range), last As Range = DirectCast(cell2, Range)
            Return New Range(Me, first.Row, first.Column, last.RowEnd, last.ColumnEnd)
        End Get
    End Property

    Public Sub Delete()
        sheets.List.Remove(Me)
    End Sub
End Class

<ComVisible(True)>
Public Class Range
    Private ReadOnly sheet As Worksheet
    Friend ReadOnly Row, Column, RowEnd, ColumnEnd As Integer

    Friend Sub New(sheet As Worksheet, row As Integer, column As Integer, rowEnd As Integer, columnEnd As Integer)
        Me.sheet = sheet
        Me.Row = row
        Me.Column = column
        Me.RowEnd = rowEnd
        Me.ColumnEnd = columnEnd
    End Sub

    ' Takes a two-dimensional array with one element per cell. An empty element clears its cell,
    ' and a leading apostrophe only marks text, so it is not kept.
    Public WriteOnly Property Value As Object
        Set(values As Object)
            Dim array As Object(,) = DirectCast(values, Object(,))
            For r As Integer = 0 To RowEnd - Row
                For c As Integer = 0 To ColumnEnd - Column
                    Dim cell As Tuple(Of Integer, Integer) = Tuple.Create(Row + r, Column + c)
                    Dim v As Object = array(array.GetLowerBound(0) + r, array.GetLowerBound(1) + c)
                    Dim text As String = TryCast(v, String)
                    If text IsNot Nothing AndAlso text.StartsWith("'") Then v = text.Substring(1)
                    If v Is Nothing Then sheet.Values.Remove(cell) Else sheet.Values(cell) = v
                Next
            Next
        End Set
    End Property
End Class
