/*
 * Wraps a late-bound workbook collection and returns MSO WorkBook wrappers. Each wrapper gets the
 * application parent this collection was built with, so its Parent and RunMacro can reach that
 * application.
 */
using System;
using Lanrinix.DynamicLinker;
using System.Reflection;

namespace Lanrinix.ExcelConnector.MSO
{
    class WorkBooks : AbstractObjectClass, Interfaces.IWorkBooks
    {

        Interfaces.IApplication parent;

        public WorkBooks(object obj, Interfaces.IApplication parent) : base(obj) 
        {
            this.parent = parent;
        }

        public Interfaces.IWorkBook Add(string template)
        {
            return new WorkBook(DynamicLink.Invoke(Object, "Add", BindingFlags.InvokeMethod, template), parent);
        }

        public Interfaces.IWorkBook Add()
        {
            return new WorkBook(DynamicLink.Invoke(Object, "Add", BindingFlags.InvokeMethod, null), parent);
        }

        public Interfaces.IWorkBook this[int index]
        {
            // The index goes to Item unchanged, so it follows the host collection's own numbering.
            get { return new WorkBook(DynamicLink.Invoke(Object, "Item", BindingFlags.GetProperty, index), parent); }
        }

        public int Count
        {
            // Unboxing to int only succeeds if the host returns a boxed int.
            get { return (int)DynamicLink.Invoke(Object, "Count", BindingFlags.GetProperty, null); }
        }
    }

}
