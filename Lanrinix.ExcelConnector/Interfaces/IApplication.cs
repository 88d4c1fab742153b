/*
 * COM-visible application object: workbooks, active workbook, active window and selection,
 * write-only switches for Visible, ScreenUpdating and DisplayAlerts, and a Disconnect call. Every
 * member has a fixed DispId for late-bound callers.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("01911EC4-8D87-34FD-B374-AA6F24871D45")]
    public interface IApplication
    {
        [DispId(1)]
        IWorkBooks WorkBooks { get; }
        [DispId(2)]
        bool Visible { set; }
        [DispId(3)]
        bool ScreenUpdating { set; }
        [DispId(4)]
        IWorkBook ActiveWorkbook { get; }
        [DispId(5)]
        bool DisplayAlerts { set; }
        [DispId(6)]
        IWindow ActiveWindow { get; }
        [DispId(7)]
        void Disconnect();
        [DispId(8)]
        IRange Selection { get; }
    }
}
