/*
 * Holds two small wrappers: TextFrame sets AutoSize on its host object through one late-bound
 * call, and HasObject simply carries an object.
 */
using System;
using Lanrinix.DynamicLinker;
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.MSO
{
    internal class TextFrame : AbstractObjectClass, ITextFrame
    {
        public TextFrame(object obj): base(obj)
        {
        }
        public bool AutoSize
        {
            set { DynamicLink.Invoke(Object,"AutoSize",BindingFlags.SetProperty,value); }
        }
    }
    /// <summary>
    /// Unlike AbstractObjectClass it has no base class or interface, and the parameterless
    /// constructor leaves Object null.
    /// </summary>
    internal class HasObject
    {
        object obj;

        public object Object
        {
            get { return obj; }
            set { obj = value; }
        }

        public HasObject() { }

        public HasObject(object Obj) { this.obj = Obj; }

    }
}
