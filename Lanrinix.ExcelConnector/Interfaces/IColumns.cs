/*
 * Column collection from IRange.Columns, indexed by number or by name; the number indexer has
 * DispId 0, so it is the default member.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("5571C83C-1C72-3202-BD45-68A2E66C09D6")]
    public interface IColumns
    {
        [DispId(0)]
        IColumn this[int index] { get; }
        [DispId(1)]
        IColumn this[string name] { get; }
        [DispId(2)]
        void AutoFit();
        [DispId(3)]
        void Group();
        [DispId(4)]
        int Count { get; }
    }
}
