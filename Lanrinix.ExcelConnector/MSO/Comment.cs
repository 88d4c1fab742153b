/*
 * Wraps a host comment object and turns each IComment member into one late-bound DynamicLink call
 * on the wrapped object: Visible can only be written, Text is invoked as a method with the string
 * as its argument, and Shape builds a new Shape wrapper on every read.
 */
using System;
using Lanrinix.DynamicLinker;
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.MSO
{
    internal class Comment:AbstractObjectClass,IComment
    {
        public Comment(object obj) : base(obj)
        {
        }

        #region IComment Members

        public bool Visible
        {
            set
            {
                DynamicLink.Invoke(Object, "Visible", BindingFlags.SetProperty,value);
            }
        }

        public void Text(string text)
        {
            DynamicLink.Invoke(Object, "Text", BindingFlags.InvokeMethod,text);
        }

        public IShape Shape
        {
            get
            {
                return new Shape(DynamicLink.Invoke(Object, "Shape", BindingFlags.GetProperty));
            }
        }

        #endregion
    }
}
