/*
 * Wraps an OpenOffice view; FreezePanes turns 1-based row and column into zero-based column-first
 * arguments, so (2, 3) becomes freezeAtPosition(2, 1).
 */
using System;
using Lanrinix.DynamicLinker;
using System.Reflection;

namespace Lanrinix.ExcelConnector.OO
{
    class Window : AbstractObjectClass, Interfaces.IWindow
    {

        public Window(object obj) : base(obj)
        {
        }

        public void FreezePanes(int row, int column)
        {
            DynamicLink.Invoke(Object, "freezeAtPosition", BindingFlags.InvokeMethod, column - 1, row - 1);
        }

    }
}
