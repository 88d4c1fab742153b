/*
 * Exposes a host page-setup object through IPageSetup, each member being a single DynamicLink
 * property get or set on the wrapped object; LeftMargin is the only member that can be read back.
 */
using System;
using Lanrinix.DynamicLinker;
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.MSO
{
    internal class PageSetup : AbstractObjectClass, IPageSetup
    {
        public PageSetup(object obj) : base(obj)
        {
        }

        #region IPageSetup Members

        public double LeftMargin
        {
            get
            {
               // The direct (double) unbox throws InvalidCastException if the host returns any
               // other boxed type, such as an int.
               return (double)DynamicLink.Invoke(Object,"LeftMargin", BindingFlags.GetProperty);
            } 
            set
            {
                DynamicLink.Invoke(Object,"LeftMargin",BindingFlags.SetProperty,value);
            }
        }

        public string PrintTitleRows
        {
            set
            {
                DynamicLink.Invoke(Object,"PrintTitleRows",BindingFlags.SetProperty,value);
            }
        }
        public Consts.PageOrientation Orientation
        {
            set { DynamicLink.Invoke(Object, "Orientation", BindingFlags.SetProperty, value); }
        }

        #endregion
    }
}
