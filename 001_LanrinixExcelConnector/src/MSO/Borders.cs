using System;
using Lanrinix.DynamicLinker;
using System.Reflection;

namespace Lanrinix.ExcelConnector.MSO
{
    /// <summary>
    /// Excel borders wrapper.
    /// </summary>
    class Borders : AbstractObjectClass, Interfaces.IBorders
    {

        public Borders(object obj) : base(obj)
        {
        }

        public Interfaces.IBorders this[int index]
        {
            // Indexing replaces this wrapper's object with the single border and returns the same
            // instance. After b[i], the wrapper no longer refers to the whole collection, and a
            // second index applies to the border.
            get
            {
                Object = DynamicLink.Invoke(Object, "Item", BindingFlags.GetProperty, index);
                return this;
            }
        }

        public Consts.LineStyle LineStyle
        {
            set
            {
                DynamicLink.Invoke(Object, "LineStyle", BindingFlags.SetProperty, value);
            }
        }

        public Consts.Weight Weight
        {
            set
            {
                DynamicLink.Invoke(Object, "Weight", BindingFlags.SetProperty, value);
            }
        }

        /// <summary>
        /// Applies to whichever object the wrapper currently holds, the collection or a single
        /// border.
        /// </summary>
        public int ColorIndex
        {
            set { DynamicLink.Invoke(Object, "ColorIndex", BindingFlags.SetProperty, value); }
        }
    }
}
