using System;

using System.Reflection;
using System.Runtime.InteropServices;
using Lanrinix.DynamicLinker;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.ExcelConnector.Properties;

namespace Lanrinix.ExcelConnector.MSO
{
    /// <summary>
    /// Represents an MSO excel application.
    /// </summary>
    [ComVisible(false)]
    public class Application : IApplication
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Application"/> class.
        /// </summary>
        public Application()
            : this (false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Application"/> class.
        /// </summary>
        /// <param name="connectToExisting">if set to <c>true</c> will connect to an existing running instance of excel.</param>
        public Application(bool connectToExisting)
        {
            // Either failure, missing program or no running instance, is rethrown with one
            // resource message; the inner exception keeps the cause.
            try
            {
                string progID = "Excel.Application";
                if (connectToExisting)
                    this.application = Marshal.GetActiveObject(progID);
                else
                    this.application = Microsoft.VisualBasic.Interaction.CreateObject(progID);
                workBooks = new WorkBooks(DynamicLink.Invoke(application, "Workbooks",
                        BindingFlags.GetProperty), this);
            }
            catch (Exception ex)
            {
                throw new Exception(Resource.ExcelNotFound, ex);
            }
        }

        object application;
        WorkBooks workBooks;

        #region IApplication Members

        /// <summary>
        /// Gets the work books collection.
        /// </summary>
        public IWorkBooks WorkBooks
        {
            get { return workBooks; }
        }

        /// <summary>
        /// Sets a value indicating whether visibility is enabled.
        /// </summary>
        /// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
        public bool Visible
        {
            set { DynamicLink.Invoke(application, "Visible", BindingFlags.SetProperty, value); }
        }

        /// <summary>
        /// Sets a value indicating whether screen updating is enabled.
        /// </summary>
        /// <value><c>true</c> if [screen updating]; otherwise, <c>false</c>.</value>
        public bool ScreenUpdating
        {
            set { DynamicLink.Invoke(application, "ScreenUpdating", BindingFlags.SetProperty, value); }
        }

        /// <summary>
        /// Gets the active workbook.
        /// </summary>
        /// <value>The active workbook.</value>
        public IWorkBook ActiveWorkbook
        {
            get { return new WorkBook(DynamicLink.Invoke(application, "ActiveWorkbook",
                BindingFlags.GetProperty), this); }
        }

        /// <summary>
        /// Sets a value indicating whether alerts are displayed.
        /// </summary>
        /// <value><c>true</c> if [display alerts]; otherwise, <c>false</c>.</value>
        public bool DisplayAlerts
        {
            set { DynamicLink.Invoke(application, "DisplayAlerts", BindingFlags.SetProperty, value); }
        }

        /// <summary>
        /// Gets the active window.
        /// </summary>
        /// <value>The active window.</value>
        public IWindow ActiveWindow
        {
            get { return new Window(DynamicLink.Invoke(application, "ActiveWindow",
                BindingFlags.GetProperty)); }
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Close()
        {
            Dispose();
        }

        /// <summary>
        /// Quits this application.
        /// </summary>
        public void Quit()
        {
            // Quit does not release the reference; call Dispose afterwards as well.
            DynamicLink.InvokeMethod(application, "Quit");
        }

        /// <summary>
        /// Gets the object.
        /// </summary>
        /// <value>The object.</value>
        public object Object
        {
            get { return application; }
        }

        /// <summary>
        /// Disconnects this instance.
        /// </summary>
        public void Disconnect()
        {
            Dispose(); 
        }

        /// <summary>
        /// Gets the selection.
        /// </summary>
        /// <value>The selection.</value>
        public IRange Selection
        {
            get { return new Range(DynamicLink.InvokeGetProperty(application, "Selection")); }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            // Releases the application and workbook collection references; other wrappers still
            // hold their own. Calling twice throws because the count is already zero.
            if (Marshal.IsComObject(workBooks.Object))
                Marshal.ReleaseComObject(workBooks.Object);
            if (Marshal.IsComObject(application))
                Marshal.ReleaseComObject(application);
            // The forced full collection lets finalizers free remaining runtime-callable wrappers
            // so the host process can exit.
            GC.GetTotalMemory(true);
            GC.Collect(0);
        }

        #endregion
    }
}
