/*
 * Represents a block of sheet rows in the OpenOffice backend, from Index to index2. The
 * constructors take 1-based row numbers and store them zero-based. row is one table-row object,
 * used for AutoFit and RowHeight. rows is the row collection that Rows handed over, used by Insert
 * and Delete. Copy, ClearContents and NumberFormat go through the parent Rows to its WorkSheet
 * wrapper.
 */
using System;
using Lanrinix.DynamicLinker;
using System.Reflection;

namespace Lanrinix.ExcelConnector.OO
{
    class Row : HasIndex, Interfaces.IRow
    {
        object row;
        int index2;
        object rows;
        Rows parent;

        /// <summary>
        /// Sets no index, so Index and index2 keep whatever values they held before.
        /// </summary>
        public Row(object obj, Rows parent)
        {
            row = obj;
            this.parent = parent;
        }

        Row(object obj, int index, Rows parent)
            : this(obj, parent)
        {
            // Converts to zero-based: row 5 gives Index 4.
            Index = index - 1;
        }

        public Row(object obj, int index, object rows, Rows parent)
            : this(obj, index, parent)
        {
            this.rows = rows;
            // A single row, so the block ends where it starts.
            index2 = index - 1;
        }

        public Row(object obj, int index, int index2, object rows, Rows parent)
            : this(obj, index, parent)
        {
            this.rows = rows;
            // A block from row 3 to row 7 gives Index 2 and index2 6.
            this.index2 = index2 - 1;
        }

        public Rows Parent
        {
            get { return parent; }
        }

        public void AutoFit()
        {
            DynamicLink.Invoke(row, "optimalHeight", BindingFlags.SetProperty, true);
        }

        public void Insert()
        {
            // Inserts as many rows as the block holds at Index: a block of 2..6 inserts 5 rows at
            // position 2.
            DynamicLink.Invoke(rows, "insertByIndex", BindingFlags.InvokeMethod, Index, index2 - Index + 1);
        }

        public double RowHeight
        {
            // The host height is divided by 1000 and then by Consts.CoefRow; the setter applies
            // the reverse and truncates to int.
            get { return(Convert.ToDouble(DynamicLink.Invoke(row, "height", BindingFlags.GetProperty, null))/1000f/Consts.CoefRow); }
            set{DynamicLink.Invoke(row, "height", BindingFlags.SetProperty, (int)(value * 1000f * Consts.CoefRow));}
        }

        private void Copy(Interfaces.IRow row)
        {
            object workSheet = Parent.ParentWorkSheet.Object;
            object colObj = DynamicLink.Invoke(workSheet, "getColumns", BindingFlags.InvokeMethod, null);
            int columnCount = (int)DynamicLink.Invoke(colObj, "Count", BindingFlags.GetProperty, null);
            // The source spans every column, 0 to columnCount - 1, across rows Index to index2.
            object cellRange = DynamicLink.Invoke(workSheet, "getCellRangeByPosition", BindingFlags.InvokeMethod, 0, Index, columnCount - 1, index2);
            object range = DynamicLink.Invoke(cellRange, "getRangeAddress", BindingFlags.InvokeMethod, null);
            // The target is column 0 of the destination row, so the copy lands at that row's
            // start; the destination must be an OO Row.
            object cell1 = DynamicLink.Invoke(workSheet, "getCellByPosition", BindingFlags.InvokeMethod, 0, ((row as Row).Index));
            object rangePointer = DynamicLink.Invoke(cell1, "getCellAddress", BindingFlags.InvokeMethod, null);
            DynamicLink.Invoke(workSheet, "copyRange", BindingFlags.InvokeMethod, rangePointer, range);
        }

        private void Copy(Range range)
        {
            Interfaces.IRows rows = range.Rows;
            // Copies this block once for each row of the range, taking rows numbered from
            // range.Top upward.
            for (int i = 0; i < rows.Count; i++)
                Copy(rows[(int)range.Top + i]);
        }


        public void Copy(object destination)
        {
            // A destination that is neither a Row nor a Range is ignored.
            if (destination is Row) Copy(destination as Interfaces.IRow); else if (destination is Range) Copy(destination as Range);
        }

        public void Delete()
        {
            // Removes one row at Index per pass, once per row of the block; the rows below move up
            // after each removal, so the same position reaches the next one.
            for (int i = 0; i < index2 - Index + 1; i++)DynamicLink.Invoke(rows, "removeByIndex", BindingFlags.InvokeMethod, Index, 1);
        }

        public void ClearContents()
        {
            // Clears columns 1 to 256 of every row of the block by writing empty strings.
            for (int r = Index; r <= index2; r++)
                for (int i = 1; i <= 256; i++) Parent.ParentWorkSheet.Range[r + 1, i].Value = "";
        }

        public string NumberFormat
        {
            // Adds 1 to return to 1-based numbers, and applies the format to the range spanning
            // the block's first and last rows.
            set { Parent.ParentWorkSheet.Range[Parent.ParentWorkSheet.Rows[Index + 1], Parent.ParentWorkSheet.Rows[index2 + 1]].NumberFormat = value; }
        }

        public Consts.HorizontalAlignment HorizontalAlignment
        {
            set {
                // Not supported; the value is dropped.
                Application.NotImplement("HorizontalAlignment");
            }

        }

        public Interfaces.IFont Font
        {
            get
            {
                // Returns a Font over null, whose members then take their NotImplement branch.
                Application.NotImplement("Font");
                return new Font(null);
            }
        }

        public Interfaces.IInterior Interior
        {

            get {
                // Returns an Interior over null after reporting the call.
                Application.NotImplement("Interior");
                return new Interior(null);
            }
        }

    }
}
