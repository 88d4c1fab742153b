/*
 * Wraps a cell range on a com.sun.star spreadsheet sheet, reaching every member by name through
 * DynamicLink. One instance holds the sheet plus a current range and Cell. The indexers repoint
 * those fields at a cell, a name, a cell pair, or whole rows or columns, then return the same
 * instance, so later property calls act on the last target. Calls take zero-based (column, row)
 * positions, while this class reports one-based Top and Left and can add row and column shifts.
 * The formatting properties convert values into sheet properties and named enum values.
 */
using System;
using System.Reflection;
using System.Collections;
using static Lanrinix.ExcelConnector.Consts;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.DynamicLinker;

namespace Lanrinix.ExcelConnector.OO
{
	class Range : IRange
	{
		/// <summary>
		/// The sheet object that all position, name and copy lookups are made against.
		/// </summary>
		object workSheet;
		/// <summary>
		/// The current target of Value, formatting and size calls; it is replaced on every
		/// successful indexer call.
		/// </summary>
		object range;
		/// <summary>
		/// Set only by the integer, name and cell-pair indexers; stays null until one of them runs.
		/// </summary>
		Cell cell;
		WorkSheet parent;

		public object Object
		{
			get
			{
				return range;
			}
			set
			{
				range = value;
			}
		}
		int rowShift = 0;
		int colShift = 0;

		Range(object obj)
		{
			workSheet = obj;

		}
		public Range(object obj, WorkSheet parent)
			: this(obj)
		{
			this.parent = parent;
		}

		public Range(object obj, WorkSheet parent, int rowShift, int colShift)
			: this(obj, parent)
		{
			this.rowShift = rowShift;
			this.colShift = colShift;
		}

		/// <summary>
		/// Here the sheet object is taken from the parent wrapper rather than passed in.
		/// </summary>
		public Range(WorkSheet parent)
		{
			this.parent = parent;
			workSheet = this.parent.Object;
		}

		public WorkSheet Parent { get { return parent; } }

		public Cell Cell { get { return cell; } }


		public uint Top
		{
			get
			{
				object address = DynamicLink.Invoke(Object, "getRangeAddress", BindingFlags.InvokeMethod, null);
				// StartRow is zero-based, so the first sheet row gives Top 1.
				return (uint)(int)DynamicLink.Invoke(address, "StartRow", BindingFlags.GetProperty, null) + 1;
			}
		}

		public uint Left
		{
			get
			{
				object address = DynamicLink.Invoke(Object, "getRangeAddress", BindingFlags.InvokeMethod, null);
				return (uint)(int)DynamicLink.Invoke(address, "StartColumn", BindingFlags.GetProperty, null) + 1;
			}
		}

		/// <summary>
		/// Copies a one-based object[,] into the zero-based row lists returned by getDataArray, so
		/// value[1,1] lands in row 0, column 0. Null entries leave the existing cell content.
		/// </summary>
		private object FillArrayValue(object value, object dataarray)
		{
			uint t = Top;
			uint l = Left;
			int c = Columns.Count;
			int r = Rows.Count;
			IList dataRows = (IList)dataarray;
			if (dataRows.Count > 0)
			{

				// The bounds come from the range's own row and column counts. An exception for one
				// element is ignored and the loop continues, so a value array smaller than the
				// range leaves the remaining cells as read.
				for (int y = 1; y <= r; y++)
				{
					for (int x = 1; x <= c; x++)
					{
						try
						{
							if (((object[,])value)[y, x] != null) ((IList)dataRows[y - 1])[x - 1] = ((object[,])value)[y, x];
						}
						catch
						{
						}
					}
				}
			}

			return dataarray;
		}

		public object Value
		{
			get
			{
				// The content type code picks the getter; any code other than 1, 2 or 3 yields an
				// empty string.
				switch ((int)DynamicLink.Invoke(range, "getType", BindingFlags.InvokeMethod, null))
				{
					case 1: //CellContentType.VALUE
						return DynamicLink.Invoke(range, "getValue", BindingFlags.InvokeMethod, null);
					case 2: //CellContentType.TEXT
						return DynamicLink.Invoke(range, "getString", BindingFlags.InvokeMethod, null);
					case 3: //CellContentType.FORMULA
						return DynamicLink.Invoke(range, "getFormula", BindingFlags.InvokeMethod, null);
					default: //CellContentType.EMPTY
						return "";

				}
			}
			set
			{
				try
				{
					object dataarray;
					
					if (value != null)
					{
						if (value is IList)
						{
							// Lists are merged into the current data array and written back in one
							// setDataArray call. Only doubles go through setValue; strings and
							// other non-list values go through setFormula.
							dataarray = DynamicLink.Invoke(range, "getDataArray", BindingFlags.InvokeMethod,null);
							DynamicLink.Invoke(range, "setDataArray", BindingFlags.InvokeMethod, FillArrayValue(value, dataarray));
						}
						else
						{
							if (value is double)
								DynamicLink.Invoke(range, "setValue", BindingFlags.InvokeMethod, value);
							else
								DynamicLink.Invoke(range, "setFormula", BindingFlags.InvokeMethod, value);
						}
					}
					else

						DynamicLink.Invoke(range, "setFormula", BindingFlags.InvokeMethod, "");
				}
				catch (Exception e)
				{
					throw new Exception("Входной параметр имеет тип: " + value.GetType().ToString() + ". Ошибка: " + e.Message);
				}
			}
		}

		/// <summary>
		/// If getCellByPosition throws, the lookup falls back to zero-based column 255 on the same
		/// row and records column 256. Either way this instance is returned, so an earlier result
		/// of an indexer now points at the new cell.
		/// </summary>
		IRange this[int row, int col]
		{
			get
			{
				try
				{
					// The shifts are added after the one-based to zero-based conversion. With
					// shift 0, this[1,1] asks for position (0,0).
					range = DynamicLink.Invoke(workSheet, "getCellByPosition",
						BindingFlags.InvokeMethod, col - 1 + colShift, row - 1 + rowShift);
					cell = new Cell(workSheet, row + rowShift, col + colShift);
					return this;
				}
				catch
				{
					range = DynamicLink.Invoke(workSheet, "getCellByPosition",
						BindingFlags.InvokeMethod, 255, row - 1 + rowShift);
					cell = new Cell(workSheet, row + rowShift, 256);
					return this;
				}
			}
		}

		/// <summary>
		/// On failure it returns null and leaves range and cell unchanged.
		/// </summary>
		IRange this[string name]
		{
			get
			{

				try
				{
					range = DynamicLink.Invoke(workSheet, "getCellRangeByName", BindingFlags.InvokeMethod, name);
					cell = new Cell(workSheet, (int)Top, (int)Left);
					return this;
				}
				catch
				{
					return null;
				}
			}
		}

		public string Text
		{
			get
			{
				// Value is read twice here, so the sheet is queried twice.
				return (Value == null)? null: Value.ToString() ;
			}
			set
			{
				Value = value;
			}
		}


		IRange this[IRange cell1, IRange cell2]
		{
			get
			{

				// Both arguments must already point at single cells through the integer or name
				// indexer, since their Cell holds the corners. The stored cell becomes the first
				// corner.
				cell = ((Range)cell1).cell;
				range = DynamicLink.Invoke(
					workSheet,
					"getCellRangeByPosition",
					BindingFlags.InvokeMethod,
					((Range)cell1).cell.Col,
					((Range)cell1).cell.Row,
					((Range)cell2).cell.Col,
					((Range)cell2).cell.Row
					);

				return this;
			}

		}
		

		public void Merge()
		{
			DynamicLink.Invoke(range, "Merge", BindingFlags.InvokeMethod, true);
		}

		public IColumns Columns
		{
			get
			{
				return new Columns(range, workSheet, parent);
			}
		}


		public IRows Rows
		{
			get
			{
				return new Rows(range, workSheet, parent);
			}
		}

		public string NumberFormat
		{
			set
			{
				// Walks three Parent levels up to the document, then looks the format string up in
				// the document's number formats for its character locale.
				object document = Parent.Parent.Parent.Object;
				object locale = DynamicLink.Invoke(document, "CharLocale", BindingFlags.GetProperty, null);
				object numberFormats = DynamicLink.Invoke(document, "getNumberFormats", BindingFlags.InvokeMethod, null);
				int key = (int)DynamicLink.Invoke(numberFormats, "queryKey", BindingFlags.InvokeMethod, value, locale, true);
				// A negative key means no matching format, and the cell format is left as it was.
				if (key >= 0)
					DynamicLink.Invoke(range, "NumberFormat", BindingFlags.SetProperty, key);
			}
		}

		public VerticalAlignment VerticalAlignment
		{
			set
			{
				int oValue;
				// Any value other than Top, Bottom or Center maps to STANDARD.
				switch (value)
				{
					case VerticalAlignment.Top: oValue = (int)DynamicLink.GetEnumValue("com.sun.star.table.CellVertJustify", "TOP");
						break;
					case VerticalAlignment.Bottom: oValue = (int)DynamicLink.GetEnumValue("com.sun.star.table.CellVertJustify", "BOTTOM");
						break;
					case VerticalAlignment.Center: oValue = (int)DynamicLink.GetEnumValue("com.sun.star.table.CellVertJustify", "CENTER");
						break;
					default: oValue = (int)DynamicLink.GetEnumValue("com.sun.star.table.CellVertJustify", "STANDARD");
						break;
				}
				DynamicLink.Invoke(range, "vertJustify", BindingFlags.SetProperty, oValue);
			}
		}

		public HorizontalAlignment HorizontalAlignment
		{
			set
			{
				int oValue;
				// Any value other than Right, Left or Center maps to STANDARD.
				switch (value)
				{
					case HorizontalAlignment.Right:
						oValue = (int)DynamicLink.GetEnumValue("com.sun.star.table.CellHoriJustify", "RIGHT");
						break;
					case HorizontalAlignment.Left:
						oValue = (int)DynamicLink.GetEnumValue("com.sun.star.table.CellHoriJustify", "LEFT");
						break;
					case HorizontalAlignment.Center:
						oValue = (int)DynamicLink.GetEnumValue("com.sun.star.table.CellHoriJustify", "CENTER");
						break;
					default:
						oValue = (int)DynamicLink.GetEnumValue("com.sun.star.table.CellHoriJustify", "STANDARD");
						break;
				}

				DynamicLink.Invoke(range, "horiJustify", BindingFlags.SetProperty, oValue);
			}
		}

		public bool WrapText
		{
			get
			{
				return Convert.ToBoolean(DynamicLink.Invoke(range, "isTextWrapped", BindingFlags.GetProperty));
			}
			set
			{
				// The bool is written as 0 or 1.
				DynamicLink.Invoke(range, "isTextWrapped", BindingFlags.SetProperty, Convert.ToInt32(value));
			}
		}

		public IFont Font
		{
			get
			{
				// Font and Interior capture the range object current at this call, so a later
				// indexer call does not move them.
				return new Font(range);
			}
		}

		public IInterior Interior
		{
			get
			{
				return new Interior(range);
			}
		}

		public double ColumnWidth
		{
			get
			{
				object col = DynamicLink.Invoke(range, "getColumns", BindingFlags.InvokeMethod);
				object column = DynamicLink.Invoke(col, "getByIndex", BindingFlags.InvokeMethod, 0);
				// Only the first column's width is read. The setter below writes the scaled value,
				// truncated to int, to every column in the range.
				return Convert.ToDouble(DynamicLink.Invoke(column, "width", BindingFlags.GetProperty)) / 1000 / CoefCol;
			}
			set
			{
				object col = DynamicLink.Invoke(range, "getColumns", BindingFlags.InvokeMethod);
				int count = (int)DynamicLink.Invoke(col, "getCount", BindingFlags.InvokeMethod);
				for (int i = 0; i < count; i++)
				{
					object column;
					column = DynamicLink.Invoke(col, "getByIndex", BindingFlags.InvokeMethod, i);
					DynamicLink.Invoke(column, "width", BindingFlags.SetProperty, (int)(value * 1000 * CoefCol));
				}
			}
		}

		public double RowHeight
		{
			get
			{
				object r = DynamicLink.Invoke(range, "getRows", BindingFlags.InvokeMethod);
				object row = DynamicLink.Invoke(r, "getByIndex", BindingFlags.InvokeMethod, 0);
				return Convert.ToDouble(DynamicLink.Invoke(row, "height", BindingFlags.GetProperty)) / 1000 / CoefRow;
			}
			set
			{
				object r = DynamicLink.Invoke(range, "getRows", BindingFlags.InvokeMethod);
				int count = (int)DynamicLink.Invoke(r, "getCount", BindingFlags.InvokeMethod);
				// As with ColumnWidth, every row in the range gets the same truncated, scaled
				// height.
				for (int i = 0; i < count; i++)
				{
					object row;
					row = DynamicLink.Invoke(r, "getByIndex", BindingFlags.InvokeMethod, i);
					DynamicLink.Invoke(row, "height", BindingFlags.SetProperty, (int)(value * 1000 * CoefRow));
				}
			}
		}

		public IBorders Borders
		{
			get
			{
				// Borders receives both the range's tableBorder value and the range itself.
				return new Borders(DynamicLink.Invoke(range, "tableBorder", BindingFlags.GetProperty), range);
			}
		}

		public string FormulaR1C1
		{
			set
			{
				// Depends on cell having been set by the integer, name or cell-pair indexer;
				// otherwise cell is null.
				cell.FormulaR1C1 = value;
			}
		}

		public void Copy(IRange range)
		{
			// The target must expose getCellAddress, so it has to be a single cell. The source
			// block is copied onto that cell's position on this sheet.
			object fromRange = DynamicLink.Invoke(Object, "getRangeAddress", BindingFlags.InvokeMethod);
			object toCell = DynamicLink.Invoke(((Range)range).Object, "getCellAddress", BindingFlags.InvokeMethod);

			DynamicLink.Invoke(workSheet, "copyRange", BindingFlags.InvokeMethod, toCell, fromRange);
		}



		/// <summary>
		/// Spans rows 0 to 65535 of the columns at the two given indexes.
		/// </summary>
		private IRange this[Column cell1, Column cell2]
		{
			get
			{
				range = DynamicLink.Invoke(
					workSheet,
					"getCellRangeByPosition",
					BindingFlags.InvokeMethod,
					cell1.Index,
					0,
					cell2.Index,
					65535
					);

				return this;
			}
		}

		/// <summary>
		/// Spans columns 0 to 255 of the rows at the two given indexes.
		/// </summary>
		private IRange this[Row cell1, Row cell2]
		{
			get
			{
				range = DynamicLink.Invoke(
					workSheet,
					"getCellRangeByPosition",
					BindingFlags.InvokeMethod,
					0,
					cell1.Index,
					255,
					cell2.Index
					);

				return this;
			}

		}

		/// <summary>
		/// The argument types are checked in order. A mixed pair, or a lone non-string argument,
		/// gives null without touching the current range.
		/// </summary>
		public IRange this[object arg1, object arg2]
		{
			get
			{
				if (arg2 == null)
				{
					if (arg1 is string)
						return this[arg1 as String];
					else return null;
				}

				if (arg1 is int && arg2 is int)
					return this[(int)arg1, (int)arg2];
				else if (arg1 is Column && arg2 is Column)
					return this[(Column)arg1, (Column)arg2];
				else if (arg1 is Row && arg2 is Row)
					return this[(Row)arg1, (Row)arg2];
				else if (arg1 is Range && arg2 is Range)
					return this[(IRange)arg1, (IRange)arg2];

				return null;
			}
		}

		public IRange this[object arg1]
		{
			get
			{
				return this[arg1, null];
			}
		}

		public void Delete(DeleteShift deleteShift)
		{
			// Up and Left are swapped for the sheet's CellDeleteMode values; any other value is
			// passed through as its plain integer.
			int shift = (int)deleteShift;

			switch (deleteShift)
			{
				case DeleteShift.Up:
					shift = (int)DynamicLink.GetEnumValue("com.sun.star.sheet.CellDeleteMode", "UP");
					break;
				case DeleteShift.Left:
					shift = (int)DynamicLink.GetEnumValue("com.sun.star.sheet.CellDeleteMode", "LEFT");
					break;
			}
			object range = DynamicLink.Invoke(Object, "getRangeAddress", BindingFlags.InvokeMethod);
			DynamicLink.Invoke(workSheet, "removeRange", BindingFlags.InvokeMethod, range, shift);

		}
		public void Delete()
		{
			Delete(DeleteShift.Up);
		}
		/// <summary>
		/// This member and the other Application.NotImplement members below make no sheet call;
		/// their getters return fixed values, such as false or Horizontal.
		/// </summary>
		public void BorderAround(LineStyle lineStyle)
		{
			Application.NotImplement("BorderAround");
		}
		public ICharacters Characters(int start, int length)
		{
			Application.NotImplement("Characters");

			return new Characters(null);
		}
		public void Sort(IRange range)
		{
			Application.NotImplement("Sort");
		}
		public void Sort(IRange range, SortOrder order)
		{
			Application.NotImplement("Sort");
		}

		public bool Hidden
		{
			set
			{
				Application.NotImplement("Hidden");
			}
			get
			{
				Application.NotImplement("Hidden");
				return false;
			}
		}
		public void AutoOutline()
		{
			Application.NotImplement("AutoOutline");
		}
		public void ClearOutline()
		{
			Application.NotImplement("ClearOutline");
		}
		public void ClearContents()
		{
			Application.NotImplement("ClearContents");
		}
		public void AddComment()
		{
			// Needs a single-cell target, because getCellAddress is used; the note is created with
			// empty text.
			object cellAddress = DynamicLink.Invoke(Object, "getCellAddress", BindingFlags.InvokeMethod);
			object oAnnotations = DynamicLink.Invoke(Parent.Object, "getAnnotations", BindingFlags.InvokeMethod);

			DynamicLink.Invoke(oAnnotations, "insertNew", BindingFlags.InvokeMethod, cellAddress, "");
		}

		public IComment Comment
		{
			get
			{
				return new Comment(this);
			}
		}

		public void Insert(InsertShift insertShift)
		{
			// Right and Down are swapped for the sheet's CellInsertMode values; any other value
			// goes through as its integer.
			int shift = (int)insertShift;

			switch (insertShift)
			{
				case InsertShift.Right:
					shift = (int)DynamicLink.GetEnumValue("com.sun.star.sheet.CellInsertMode", "RIGHT");
					break;
				case InsertShift.Down:
					shift = (int)DynamicLink.GetEnumValue("com.sun.star.sheet.CellInsertMode", "DOWN");
					break;
			}
			object range = DynamicLink.Invoke(Object, "getRangeAddress", BindingFlags.InvokeMethod);
			DynamicLink.Invoke(workSheet, "insertCells", BindingFlags.InvokeMethod, range, shift);

		}
		public void Clear()
		{
			Application.NotImplement("Clear");
		}

		public TextOrientation Orientation
		{
			get
			{
				Application.NotImplement("Orientation");

				return TextOrientation.Horizontal;
			}
			set
			{
				Application.NotImplement("Orientation");
			}
		}
		public void Select()
		{
			Application.NotImplement("Select");
		}

		public IWorkSheet WorkSheet
		{
			get
			{
				return parent;
			}
		}

		public IRange Cells
		{
			get
			{
				// The new Range is offset by this cell's zero-based row and column, so its indexer
				// (1,1) lands on this cell.
				return new Range(workSheet, parent, cell.Row, cell.Col);
			}
		}

		public void RoundValue(object value, int digits)
		{
			// The formula is written through FormulaR1C1, so one of the cell-setting indexers must
			// have run first. The arguments are separated with ';'.
			FormulaR1C1 = "=ROUND(" + Strings.Replace(value.ToString(), ',', '.') + ";" + digits + ")";
		}

		public string Address
		{
			get
			{
				object address = DynamicLink.InvokeMethod(Object, "getRangeAddress");

				int c1 = (int)DynamicLink.InvokeGetProperty(address, "StartColumn");
				int r1 = (int)DynamicLink.InvokeGetProperty(address, "StartRow");
				int c2 = (int)DynamicLink.InvokeGetProperty(address, "EndColumn");
				int r2 = (int)DynamicLink.InvokeGetProperty(address, "EndRow");

				// The stored positions are zero-based, so each corner gets 1 added. Start (0,0)
				// and end (1,2) give MakeAddress(1,1) + ":" + MakeAddress(2,3); a single cell
				// still gives both corners.
				return Strings.MakeAddress(r1 + 1, c1 + 1) + ":" + Strings.MakeAddress(r2 + 1, c2 + 1);

			}
		}
	}
}
