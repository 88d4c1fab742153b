/*
 * Wraps one late-bound worksheet and keeps the workbook wrapper it belongs to. Child wrappers are
 * built either over the sheet object itself (Columns, Rows, Range) or over a property fetched from
 * it. The private UsedRangeAddress reads the used range's address string. UsedRange and SaveToWord
 * are built on that address. SaveToWord publishes that area as an .htm file through the workbook's
 * PublishObjects and inserts the file into a Word object.
 */
using System;
using Lanrinix.ExcelConnector;
using Lanrinix.DynamicLinker;
using System.Reflection;
using System.IO;

namespace Lanrinix.ExcelConnector.MSO
{
    class WorkSheet: AbstractObjectClass, Interfaces.IWorkSheet
    {

        /// <summary>
        /// Needed by Next, which passes it on, and by SaveToWord, which reaches PublishObjects
        /// through its Object.
        /// </summary>
        WorkBook workBook;

        /// <summary>
        /// Leaves workBook unset, so it is only used by chaining from the public constructor.
        /// </summary>
        private WorkSheet(object Obj) : base(Obj) { }

        public WorkSheet(object Obj, WorkBook workBook) : this(Obj)
        {
            this.workBook = workBook;
        }

        public Interfaces.IColumns Columns
        {
            // Columns and Rows wrap the sheet object itself, not a property read from it.
            get { return new Columns(Object); }
        }

        public Interfaces.IRows Rows
        {
            get { return new Rows(Object); }
        }

        public Interfaces.IRange Cells
        {
            // Cells and Range return the same kind of wrapper over the whole sheet, with this
            // sheet as its owner; their indexers pick the cells.
            get { return new Range(Object, this); }
        }

        public Interfaces.IRange Range
        {
            get { return new Range(Object, this); }
        }

        public void Copy(object before, Interfaces.IWorkSheet workSheet)
        {
            // before is passed through unchanged, and the second argument is the underlying object
            // of the other sheet, so workSheet must be an MSO WorkSheet wrapper.
            DynamicLink.Invoke(Object, "Copy", BindingFlags.InvokeMethod, before, (workSheet as WorkSheet).Object);
        }

        public  Interfaces.IWorkSheet Next
        {
            get
            {
                // The next sheet is wrapped with the same workbook, since it lies in the same
                // book.
                return new WorkSheet(DynamicLink.Invoke(Object, "Next", BindingFlags.GetProperty, null),workBook);
            }
        }

        public string Name
        {
            get { return (string)DynamicLink.Invoke(Object, "Name", BindingFlags.GetProperty, null); }
            set { DynamicLink.Invoke(Object, "Name", BindingFlags.SetProperty, value); }
        }

        public Interfaces.IPageSetup PageSetup
        {
            get { return new PageSetup(DynamicLink.Invoke(Object, "PageSetup", BindingFlags.GetProperty, null)); }
        }

        public Interfaces.IHPagebreaks HPagebreaks
        {
            get { return new HPagebreaks(DynamicLink.Invoke(Object, "HPagebreaks", BindingFlags.GetProperty, null)); }
        }
        
        public void Delete()
        {
            DynamicLink.Invoke(Object, "Delete", BindingFlags.InvokeMethod, null);
        }

        public Interfaces.IOutline Outline
        {
            get { return new Outline(DynamicLink.Invoke(Object, "Outline", BindingFlags.GetProperty, null)); }
        }
        public int Index
        {
            get { return (int)(DynamicLink.Invoke(Object, "Index", BindingFlags.GetProperty, null)); }
        }
        public Interfaces.IHyperlinks Hyperlinks
        {
            get { return new Hyperlinks(DynamicLink.Invoke(Object, "Hyperlinks", BindingFlags.GetProperty, null)); }
        }

        public void Protect()
        {
            DynamicLink.Invoke(Object, "Protect", BindingFlags.InvokeMethod, null);
        }

        public void Protect(string password)
        {
            // The password is passed as the first argument of the host Protect call.
            DynamicLink.Invoke(Object, "Protect", BindingFlags.InvokeMethod, password);
        }

        public void Select()
        {
            DynamicLink.Invoke(Object, "Select", BindingFlags.InvokeMethod, null);
        }

        public void Activate()
        {
            DynamicLink.Invoke(Object, "Activate", BindingFlags.InvokeMethod, null);
        }

        //使用过的区域
        private string UsedRangeAddress
        {
            get
            {
                // Read fresh on every access, so the address reflects edits made since the last
                // call.
                object usedRange = DynamicLink.Invoke(Object, "UsedRange", BindingFlags.GetProperty, null);
                // The address is the host's string form, such as "$A$1:$D$10", and it is passed on
                // as is to Range and PublishObjects.
                return DynamicLink.Invoke(usedRange, "Address", BindingFlags.GetProperty, null).ToString();
            }
        }

        //文件另存为 Word
        public bool SaveToWord(object Doc)
        {
            // Returns false when the used range is exactly A1 and A1 is empty.
            string usedRange = UsedRangeAddress;
            // For example, "$A$1:$C$5" publishes right away; "$A$1" publishes only when A1 holds a
            // value.
            if (usedRange != "$A$1" || Range[1, 1].Value != null)
            {
                // GetTempFileName creates an empty file, so both it and the .htm file derived from
                // it are deleted afterward, also when Publish or InsertFile throws.
                string tempFile = System.IO.Path.GetTempFileName();
                // The .htm suffix gives a second path next to the temp file; that second path is
                // the one written by Publish.
                string file = tempFile + ".htm";
                try
                {
                    object publishObjects = DynamicLink.Invoke(workBook.Object, "PublishObjects", BindingFlags.GetProperty, null);
                    // Adds a publish item for this sheet, by its Name, covering the used-range
                    // address, and writes it to file.
                    object publishObject = DynamicLink.Invoke(publishObjects, "Add", BindingFlags.InvokeMethod, 4,
                        file, Name, usedRange, 0);
                    DynamicLink.Invoke(publishObject, "Publish", BindingFlags.InvokeMethod, true);
                    // Doc must be a Word document or selection object exposing InsertFile.
                    DynamicLink.Invoke(Doc, "InsertFile", BindingFlags.InvokeMethod, file);
                }
                finally
                {
                    // The .htm file is deleted first, then the empty file that GetTempFileName
                    // created.
                    File.Delete(file);
                    File.Delete(tempFile);
                }
                return true;
            }
            else
                return false;
        }

        public Interfaces.IRange UsedRange
        {
            get
            {
                // Goes through the string indexer of Range with the current address, so the result
                // spans exactly the used area.
                return Range[UsedRangeAddress];
            }
        }

    }
}
