/*
 * Wraps a late-bound interior object with two write-only properties; each setter passes its value
 * straight to the host property of the same name through DynamicLink.
 */
using System;
using Lanrinix.DynamicLinker;
using System.Reflection;

namespace Lanrinix.ExcelConnector.MSO
{
    class Interior : AbstractObjectClass, Interfaces.IInterior
    {

        public Interior(object obj) : base(obj)
        {
        }

        public int ColorIndex
        {
            set { DynamicLink.Invoke(Object, "ColorIndex", BindingFlags.SetProperty, value); }
        }

        public Consts.Pattern Pattern
        {
            set { DynamicLink.Invoke(Object, "Pattern", BindingFlags.SetProperty, value); }
        }
    }
}
