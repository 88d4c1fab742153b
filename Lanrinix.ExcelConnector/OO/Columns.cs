/*
 * Wraps the column set of a UNO spreadsheet object through late-bound calls. The constructor takes
 * a range-like parent and caches its getColumns result, which AutoFit and Count use. The indexers
 * and Group call the separate sheet object instead, so they need the three-argument constructor;
 * with one argument workSheet stays null. Column numbers come in 1-based and are turned into
 * 0-based positions.
 */
using Lanrinix.DynamicLinker;
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.OO
{
    internal class Columns : IColumns
    {
        object workSheet;
        object columns;
        /// <summary>
        /// The range-like object whose address Group sends to the sheet.
        /// </summary>
        object parent;
        WorkSheet parentWorkSheet;
        public Columns(object obj)
        {

            this.parent = obj;
            // Cached once here; later changes to the parent's columns are seen only through this
            // same UNO object.
            this.columns = DynamicLink.Invoke(this.parent, "getColumns", BindingFlags.InvokeMethod);
        }
        public Columns(object obj, object workSheet, WorkSheet parentWorkSheet)
            : this(obj)
        {
            this.workSheet = workSheet;
            this.parentWorkSheet = parentWorkSheet;
        }
        public WorkSheet ParentWorkSheet
        {
            get { return parentWorkSheet; }
        }


        #region IColumns Members

        /// <summary>
        /// Gets the <see cref="Lanrinix.ExcelConnector.Interfaces.IColumn"/> with the specified index.
        /// </summary>
        /// <value></value>
        public IColumn this[int index]
        {
            get
            {
                // Index is 1-based: index 3 asks for the cell at column 2, row 0, whose own
                // getColumns holds just that column, taken below with getByIndex(0).
                object cell = DynamicLink.Invoke(workSheet, "getCellByPosition", BindingFlags.InvokeMethod, index - 1, 0);
                object obj = DynamicLink.Invoke(cell, "getColumns", BindingFlags.InvokeMethod);
                // The Column gets the 1-based index, the cached parent columns and this wrapper.
                return new Column(DynamicLink.Invoke(obj, "getByIndex", BindingFlags.InvokeMethod, 0), index, columns, this);
            }
        }

        /// <summary>
        /// Gets the <see cref="Lanrinix.ExcelConnector.Interfaces.IColumn"/> with the specified name.
        /// </summary>
        /// <value></value>
        public IColumn this[string name]
        {
            get
            {
                object cols = DynamicLink.Invoke(workSheet, "getColumns", BindingFlags.InvokeMethod);
                // Looks the name up in the whole sheet's columns, not in the cached parent
                // columns.
                return new Column(DynamicLink.Invoke(cols, "getByName", BindingFlags.InvokeMethod, name), this);
            }
        }

        /// <summary>
        /// Sets the columns to their optimal width.
        /// </summary>
        public void AutoFit()
        {
            // Sets optimalWidth on the whole cached collection at once rather than per column.
            DynamicLink.Invoke(columns, "optimalWidth", BindingFlags.SetProperty, true);
        }

        public void Group()
        {
            // Groups the parent's full range address with the COLUMNS orientation, read through
            // DynamicLink.GetEnumValue.
            DynamicLink.Invoke(workSheet, "group", BindingFlags.InvokeMethod,
                DynamicLink.Invoke(parent, "getRangeAddress", BindingFlags.InvokeMethod),
                DynamicLink.GetEnumValue("com.sun.star.table.TableOrientation", "COLUMNS"));
        }

        public int Count
        {
            get
            {
                // Unboxes directly to int, so a host value of another type throws
                // InvalidCastException.
                return (int)DynamicLink.Invoke(columns, "getCount", BindingFlags.InvokeMethod);
            }
        }
        #endregion

    }
}
