/*
 * Lets COM clients freeze panes at a row and column through one dispatched method.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("EAFCF8F5-B6CD-3645-9AEB-F975D85BB705")]
    public interface IWindow
    {
        [DispId(1)]
        void FreezePanes(int row, int column);
    }
}
