/*
 * Wraps a late-bound outline object; its one write-only property sends the flag through
 * DynamicLink as an AutomaticStyles property set.
 */
using System;
using Lanrinix.DynamicLinker;
using System.Reflection;

namespace Lanrinix.ExcelConnector.MSO
{
    class Outline : AbstractObjectClass, Interfaces.IOutline
    {

        public Outline(object obj) : base(obj)
        {
        }

        public bool AutomaticStyles
        {
            set
            {
                DynamicLink.Invoke(Object, "AutomaticStyles", BindingFlags.SetProperty, value);
            }
        }

    }
}
