/*
 * Describes a COM-visible sheet collection that adds sheets in three ways and looks them up by
 * position or by name.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("609B3617-BC4E-39B6-89E4-81ED52207EDA")]
    public interface IWorkSheets
    {
        [DispId(1)]
        IWorkSheet Add(object after, IWorkSheet workSheet);

        [DispId(2)]
        IWorkSheet Add();

        [DispId(3)]
        IWorkSheet Add(IWorkSheet workSheet);

        [DispId(0)]
        IWorkSheet this[int index] { get; }

        /// <summary>
        /// The name indexer uses DispId 4, not 0, so only the integer indexer is the default
        /// member.
        /// </summary>
        [DispId(4)]
        IWorkSheet this[string name] { get; }

        [DispId(5)]
        int Count { get; }
    }
}
