/*
 * Keeps a sparse grid as row-to-column hashtables and tracks the largest row and column set. The
 * whole grid can be copied out as a dense zero-based array, or a rectangular window of it copied
 * out, with cells never set left null.
 */
using System;
using System.Collections;

namespace FeedstockRanging
{
	public class SinglePage
	{
		/// <summary>
		/// A value of -1 means nothing has been set; the full copy is then a 0 by 0 array.
		/// </summary>
		private int rowEnd = -1;
		private int colEnd = -1;
		private Hashtable valueTable = new Hashtable();
		
		public SinglePage()
		{
		}

		public int RowEnd
		{
			get { return this.rowEnd; }
		}
		public int ColEnd
		{
			get { return this.colEnd; }
		}

		public void SetValue(int row, int col, Object val)
		{
			if (row > rowEnd)
			{
				rowEnd = row;
			}
			if (col > colEnd)
			{
				colEnd = col;
			}
			Hashtable rowTable;
			if (!valueTable.ContainsKey(row))
			{
				rowTable = new Hashtable();
				valueTable.Add(row, rowTable);
			}
			else
			{
				rowTable = (Hashtable)valueTable[row];
			}
			// Hashtable.Add throws if the same cell is set twice.
			rowTable.Add(col, val);
		}
		public object[,] GetValueSafeArray()
		{
			// The array runs from 0 to RowEnd and ColEnd. Setting only (2, 5) gives a 3 by 6 array
			// with one filled cell.
			object[,] valueArray = new object[rowEnd + 1, colEnd + 1];
			foreach (int rowNum in valueTable.Keys)
			{
				Hashtable rowTable = (Hashtable)valueTable[rowNum];
				foreach (int colNum in rowTable.Keys)
				{
					valueArray[rowNum, colNum] = rowTable[colNum];
				}
			}
			return valueArray;
		}
		// This only gets values and it does not clear the Hashtable.
		public object[,] GetValueSafeArray(int rowStart, int colStart, int rowEnd, int colEnd)
		{						
			// The parameters hide the fields, and both bounds are inclusive. With rows 1 to 3,
			// there are 3 rows, and row 2 lands at index 1.
			object[,] valueArray = new object[rowEnd - rowStart + 1, colEnd - colStart + 1];
			for (int row = rowStart; row <= rowEnd; row++)
			{
				Hashtable rowTable;
				if (valueTable.ContainsKey(row))
				{
					rowTable = (Hashtable)valueTable[row];
				}
				else
				{
					rowTable = null;
				}
				if (rowTable != null)
				{
					for (int col = colStart; col <= colEnd; col++)
					{				
						if (rowTable.ContainsKey(col))
						{
							valueArray[row - rowStart, col - colStart] = rowTable[col];
						}
					}
				}
			}
			return valueArray;
		}
	}
}
