/*
 * Wraps a host Rows collection. The constructor asks the wrapped object for its Rows once and
 * keeps that in rows, which Group, Count and AutoFit act on. Both indexers instead ask Object for
 * Rows with an index and wrap each answer in a new Row.
 */
using System;
using Lanrinix.DynamicLinker;
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.MSO
{
    internal class Rows : AbstractObjectClass, IRows
    {
        object rows;
        public Rows(object obj) : base(obj)
        {
            // This is a second Rows call on an object that Range.Rows already got from the range's
            // Rows.
            rows=DynamicLink.Invoke(this.Object, "Rows",BindingFlags.GetProperty);
        }
        public IRow this[object index]
        {
            get
            {
                return new Row(DynamicLink.Invoke(this.Object, "Rows", BindingFlags.GetProperty, index));
            }
        }

        public IRow this[string index]
        {
            get
            {
                return new Row(DynamicLink.Invoke(this.Object, "Rows", BindingFlags.GetProperty, index));
            }
        }
        #region IRows Members


        public void Group()
        {
            DynamicLink.Invoke(rows, "Group", BindingFlags.InvokeMethod);
        }

        public int Count
        {
            // Unboxes directly to int, so a host value of another numeric type throws
            // InvalidCastException.
            get { return (int)DynamicLink.Invoke(rows, "Count", BindingFlags.GetProperty); }
        }

        public void AutoFit()
        {
            DynamicLink.Invoke(rows, "AutoFit", BindingFlags.InvokeMethod);
        }
        #endregion
    }
}
