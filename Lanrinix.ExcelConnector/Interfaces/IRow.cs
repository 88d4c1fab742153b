/*
 * Declares a COM-visible row contract whose members carry fixed dispatch identifiers, so
 * late-bound callers reach each one by number; changing a DispId or the Guid breaks clients
 * already bound to them.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("86D14EB0-E8EB-3C1E-BCE2-584F2572D135")]
    public interface IRow
    {
        [DispId(1)]
        void AutoFit();

        [DispId(2)]
        void Insert();

        [DispId(3)]
        double RowHeight { get; set; }

        [DispId(4)]
        void Copy(object destination);

        [DispId(5)]
        void Delete();

        [DispId(6)]
        void ClearContents();

        /// <summary>
        /// Write-only: a format can be assigned but not read back through this interface.
        /// </summary>
        [DispId(7)]
        string NumberFormat { set; }

        [DispId(8)]
        Consts.HorizontalAlignment HorizontalAlignment { set; }

        [DispId(9)]
        IFont Font { get; }

        [DispId(10)]
        IInterior Interior { get; }
    }
}
