using System;
using Lanrinix.DynamicLinker;
using System.Reflection;

namespace Lanrinix.ExcelConnector.MSO
{
    /// <summary>
    /// Excel-side workbook wrapper; every call goes through late-bound automation on the wrapped
    /// COM object.
    /// </summary>
    class WorkBook : AbstractObjectClass, Interfaces.IWorkBook
    {

        WorkSheets workSheets;
        Interfaces.IApplication parent;

        public WorkBook(object obj, Interfaces.IApplication parent)
            : base(obj)
        {
            // The Worksheets collection is fetched once here and reused, so WorkSheets and Sheets
            // return the same wrapper for the life of this workbook.
            workSheets = new WorkSheets(DynamicLink.Invoke(Object, "Worksheets", BindingFlags.GetProperty, null), this);
            this.parent = parent;
        }

        public Interfaces.IWorkSheets WorkSheets
        {
            get { return workSheets; }
        }

        /// <summary>
        /// Same object as WorkSheets; both names exist because callers use either.
        /// </summary>
        public Interfaces.IWorkSheets Sheets
        {
            get { return workSheets; }
        }

        public bool Saved
        {
            set { DynamicLink.Invoke(Object, "Saved", BindingFlags.SetProperty, value); }
        }

        public Interfaces.IApplication Parent
        {
            get { return parent; }
        }

        public Interfaces.IWorkSheet ActiveSheet
        {
            // Each read builds a new wrapper around whatever sheet is active at that moment, so
            // results from separate reads are not shared.
            get { return new WorkSheet(DynamicLink.Invoke(Object, "ActiveSheet", BindingFlags.GetProperty, null), this); }
        }

        public Interfaces.INames Names
        {
            get { return new Names(DynamicLink.Invoke(Object, "Names", BindingFlags.GetProperty, null)); }
        }

        /// <summary>
        /// Adds a new module to the workbook's VBA project, loads Script into it and then calls
        /// Application.Run with the entry name "Test", then removes the module again. Script must
        /// define a procedure of that name. Access to the VBA project has to be allowed in the
        /// host, or the VBProject call fails.
        /// </summary>
        public void RunMacro(String Script, params Object[] par)
        {
            Object vbProj = DynamicLink.Invoke(Object, "VBProject", BindingFlags.GetProperty, null);
            Object vbComponents = DynamicLink.Invoke(vbProj, "VBComponents", BindingFlags.GetProperty, null);
            // The value 1 passed to Add is the component type for a standard code module.
            Object vbComponent = DynamicLink.Invoke(vbComponents, "Add", BindingFlags.InvokeMethod, new Object[]{1});
            DynamicLink.InvokeSetProperty(vbComponent, "Name", "TestModule");
            Object codeModule = DynamicLink.Invoke(vbComponent, "CodeModule", BindingFlags.GetProperty, null);
            DynamicLink.Invoke(codeModule, "AddFromString", BindingFlags.InvokeMethod, new Object[]{Script});
            // Application.Run takes the procedure name plus up to 30 arguments, so 31 slots are
            // used. Unused slots are Type.Missing so Excel treats them as omitted rather than
            // null. For example, two arguments fill slots 1 and 2, and slots 3 to 30 stay missing.
            // More than 30 arguments make CopyTo throw.
            Object[] pars = new Object[31];
            for(int i = 0;i < 31;i ++)pars[i] = System.Type.Missing;
            par.CopyTo(pars, 1);
            pars[0] = "Test";
            // Run is called on the application, not the workbook, so parent must be the MSO
            // Application for the cast to yield an object. The module goes afterwards, so that
            // the next call can name its own one "TestModule".
            try
            {
                DynamicLink.Invoke((parent as Application).Object, "Run", BindingFlags.InvokeMethod, pars);
            }
            finally
            {
                DynamicLink.Invoke(vbComponents, "Remove", BindingFlags.InvokeMethod, new Object[]{vbComponent});
            }
        }

    }
}
