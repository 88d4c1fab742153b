/*
 * Wraps a late-bound characters object and exposes only its font, which is read by name through
 * DynamicLink and wrapped in the MSO Font class.
 */
using System;
using Lanrinix.DynamicLinker;
using System.Reflection;

namespace Lanrinix.ExcelConnector.MSO
{
    class Characters : AbstractObjectClass, Interfaces.ICharacters
    {

        public Characters(object obj) : base(obj)
        {
        }

        public Interfaces.IFont Font
        {
            get { return new Font(DynamicLink.Invoke(Object, "Font", BindingFlags.GetProperty, null)); }
        }
    }
}
