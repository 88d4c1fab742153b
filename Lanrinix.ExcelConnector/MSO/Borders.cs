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
            // Indexing returns a new wrapper around the single border, so this one keeps the whole
            // collection for a second index.
            get
            {
                return new Borders(DynamicLink.Invoke(Object, "Item", BindingFlags.GetProperty, index));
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
        /// Applies to whichever object the wrapper holds, the collection or a single border.
        /// </summary>
        public int ColorIndex
        {
            set { DynamicLink.Invoke(Object, "ColorIndex", BindingFlags.SetProperty, value); }
        }
    }
}
