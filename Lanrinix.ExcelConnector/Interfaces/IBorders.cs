/*
 * Border settings reached through IRange.Borders. The DispId 0 indexer is the default member, and
 * all three style properties are write-only.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("934CE11E-708F-3ECE-89B0-92556BF38CA2")]
    public interface IBorders
    {
        [DispId(0)]
        IBorders this[int index] { get; }
        [DispId(1)]
        Consts.LineStyle LineStyle { set; }
        [DispId(2)]
        Consts.Weight Weight { set; }
        [DispId(3)]
        int ColorIndex { set; }
    }
}
