/*
 * Offers a write-only AutoSize switch for a text frame, dispatched as member 1.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("E12CE646-DF2B-3341-AB93-F5EC22674BE2")]
    public interface ITextFrame
    {
        [DispId(1)]
        bool AutoSize { set; }
    }
}
