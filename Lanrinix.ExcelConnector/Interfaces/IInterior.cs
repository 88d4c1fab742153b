/*
 * Fill of a range: a write-only color index and a pattern typed by Consts.Pattern.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("B493153D-1F23-399B-AC07-21A59C625812")]
    public interface IInterior
    {
        [DispId(1)]
        int ColorIndex { set; }
        [DispId(2)]
        Consts.Pattern Pattern { set; }
    }
}
