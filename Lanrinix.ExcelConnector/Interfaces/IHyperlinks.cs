/*
 * Adds a hyperlink anchored on a range, with an address and a sub-address.
 */
using System;
using System.Runtime.InteropServices;  

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("4645650C-F137-3972-B2A4-C0B42F01F111")]
    public interface IHyperlinks
    {
        [DispId(1)]
        void Add(IRange anchor, String address, String subAddress);
    }
}
