/*
 * Implements IShape over a late-bound shape object. Its only member reads the TextFrame property
 * through DynamicLink and wraps the result in a new TextFrame on each read.
 */
using System;
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.DynamicLinker;

namespace Lanrinix.ExcelConnector.MSO
{
    class Shape : AbstractObjectClass, IShape
    {
        public Shape(object obj)
            : base(obj)
        {
        }

        #region IShape Members

        public ITextFrame TextFrame
        {
            get 
            {
                return new TextFrame(DynamicLink.Invoke(Object, "TextFrame", BindingFlags.GetProperty, null));
            }
        }

        #endregion
    }
}
