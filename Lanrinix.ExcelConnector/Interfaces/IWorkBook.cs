/*
 * Describes a COM-visible workbook that links up to its application through Parent and down to its
 * sheets, names and active sheet. WorkSheets and Sheets both yield an IWorkSheets collection,
 * under separate dispatch identifiers.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("211A09FF-2BE1-3B99-A572-3305F035F7AB")]
    public interface IWorkBook
    {
        [DispId(1)]
        IWorkSheets WorkSheets { get; }

        [DispId(2)]
        bool Saved { set; }

        [DispId(3)]
        IWorkSheets Sheets { get; }

        [DispId(4)]
        IApplication Parent { get; }

        [DispId(5)]
        IWorkSheet ActiveSheet { get; }

        [DispId(6)]
        INames Names { get; }

        /// <summary>
        /// Runs the specified macro.
        /// </summary>
        /// <param name="Script"></param>
        /// <param name="par"></param>
        [DispId(7)]
        void RunMacro(string Script, params object[] par);
    }
}
