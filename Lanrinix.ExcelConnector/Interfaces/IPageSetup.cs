/*
 * Page setup with a readable and writable left margin, write-only print title rows, and an
 * orientation typed by Consts.PageOrientation.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("226E0DD4-32FA-3BFA-9DB5-948FF70E7EA7")]
    public interface IPageSetup
    {
        [DispId(1)]
        double LeftMargin { get; set; }
        [DispId(2)]
        string PrintTitleRows { set; }
        [DispId(3)]
        Consts.PageOrientation Orientation { set; }
    }
}
