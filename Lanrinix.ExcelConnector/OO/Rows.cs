/*
 * Wraps a row collection in the OpenOffice backend and creates Row wrappers for a single number or
 * for a "first:last" range. parent is the object the rows were taken from, and rows is its getRows
 * collection. The three-argument constructor also sets the sheet object and sheet wrapper. The
 * indexers, Group and Row.Copy need those two values.
 */
using System;
using Lanrinix.DynamicLinker;
using System.Reflection;
using Lanrinix.ExcelConnector;

namespace Lanrinix.ExcelConnector.OO
{
    class Rows : Interfaces.IRows
    {

        object workSheet;
        object rows;
        /// <summary>
        /// The object whose getRows gave rows; Group uses its range address.
        /// </summary>
        object parent;
        WorkSheet parentWorkSheet;

        /// <summary>
        /// Leaves workSheet and parentWorkSheet unset, so only Count and AutoFit rely on what it
        /// sets.
        /// </summary>
        public Rows(object obj)
        {
            parent = obj;
            rows = DynamicLink.Invoke(parent, "getRows", BindingFlags.InvokeMethod, null);
        }

        public Rows(object obj, object workSheet, WorkSheet parentWorkSheet)
            : this(obj)
        {
            this.workSheet = workSheet;
            this.parentWorkSheet = parentWorkSheet;
        }

        public WorkSheet ParentWorkSheet
        {
            get { return parentWorkSheet; }
        }

        public Interfaces.IRow this[int index]
        {
            get {
                // Indices are 1-based: row 5 looks up cell (0, 4) and takes the one row of that
                // cell's row set.
                object cell = DynamicLink.Invoke(workSheet, "getCellByPosition", BindingFlags.InvokeMethod, 0, index - 1);
                object rows = DynamicLink.Invoke(cell, "getRows", BindingFlags.InvokeMethod, null);
                // The Row is given this collection's rows, so its Insert and Delete act on this
                // collection.
                return new Row(DynamicLink.Invoke(rows, "getByIndex", BindingFlags.InvokeMethod, 0), index, this.rows, this);
            }
        }

        public Interfaces.IRow this[string name]
        {
            get {
                // "3:7" splits into "3" and "7"; a name without a colon is read as a single row
                // number, and text that is not a number makes Convert.ToInt32 throw.
                int splitindex = name.IndexOf(':');
                if (splitindex >= 0)
                {
                    char[] charBegin = new char[splitindex];
                    char[] charEnd = new char[name.Length - splitindex - 1];
                    name.CopyTo(0, charBegin, 0, splitindex);
                    string left = new string(charBegin);
                    name.CopyTo(splitindex + 1, charEnd, 0, name.Length - splitindex - 1);
                    string right = new string(charEnd);
                    // The block's row object is the rows collection of the range from row 3 to row
                    // 7, and its bounds become Index 2 and index2 6.
                    return new Row((ParentWorkSheet.Range[ParentWorkSheet.Rows[Convert.ToInt32(left)], ParentWorkSheet.Rows[Convert.ToInt32(right)]].Rows as Rows).rows, Convert.ToInt32(left), Convert.ToInt32(right),  this.rows, this);
                }
                else return this[Convert.ToInt32(name)];
            }
        }

        public Interfaces.IRow this[object index]
        {
            // Any index that is neither int nor string yields null.
            get { if (index is int) return this[(int)index]; else if (index is string)return this[(string)index]; else return null; }
        }

        public void Group()
        {
            // Groups the parent's whole range address by rows, on the sheet object.
            DynamicLink.Invoke(workSheet, "group", BindingFlags.InvokeMethod, DynamicLink.Invoke(parent, "getRangeAddress", BindingFlags.InvokeMethod, null), DynamicLink.GetEnumValue("com.sun.star.table.TableOrientation", "ROWS"));
        }

        public int Count
        {
            get {
                // Unboxing to int only succeeds if getCount returns a boxed int.
                return (int)DynamicLink.Invoke(rows, "getCount", BindingFlags.InvokeMethod, null);
            }
        }

        public void AutoFit()
        {
            // Sets optimalHeight on the whole collection at once, not row by row.
            DynamicLink.Invoke(rows, "optimalHeight", BindingFlags.SetProperty, true);
        }
    }
}
