/*
 * OpenOffice counterpart of the workbook wrapper. The constructor fetches the sheets once with
 * getSheets and keeps one WorkSheets wrapper that WorkSheets and Sheets both return. Saved and
 * RunMacro only report through Application.NotImplement. ActiveSheet and Names are filled in with
 * simple substitutes.
 */
using System;
using Lanrinix.DynamicLinker;
using System.Reflection;

namespace Lanrinix.ExcelConnector.OO
{
    class WorkBook : AbstractObjectClass, Interfaces.IWorkBook
    {

        WorkSheets workSheets;
        Interfaces.IApplication parent;

        public WorkBook(object obj, Interfaces.IApplication parent)
            : base(obj)
        {
            // this is passed to WorkSheets before parent is set, so parent is still null if read
            // during that constructor.
            workSheets = new WorkSheets(DynamicLink.Invoke(Object, "getSheets", BindingFlags.InvokeMethod, null), this);
            this.parent = parent;
        }

        public Interfaces.IWorkSheets WorkSheets
        {
            get { return workSheets; }
        }

        public Interfaces.IWorkSheets Sheets
        {
            get { return workSheets; }
        }

        public bool Saved
        {
            // The value is dropped; the host document's saved state is left unchanged.
            set {Application.NotImplement("Saved"); }
        }

        public Interfaces.IApplication Parent
        {
            get { return parent; }
        }

        public Interfaces.IWorkSheet ActiveSheet
        {
            // Returns WorkSheets[1] on every call, which is the first sheet, whatever sheet is in
            // view.
            get { return this.WorkSheets[1]; }
        }

        public Interfaces.INames Names
        {
            // A fresh Names is built with no underlying object on each access.
            get { return new Names(); }
        }

        public void RunMacro(string Script, params object[] par)
        {
            // Not supported; the script and its arguments are ignored.
            Application.NotImplement("RunMacro");
        }

    }
}
