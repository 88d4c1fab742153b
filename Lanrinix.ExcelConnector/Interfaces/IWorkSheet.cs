/*
 * Describes a COM-visible worksheet that hands out its columns, rows, cells, ranges, page setup,
 * page breaks, outline and hyperlinks as further interfaces. It can copy, delete, protect, select
 * and activate itself, and Next moves to the following sheet. Every member has its own dispatch
 * identifier, which late-bound callers rely on.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("28FF6F57-B833-315B-A8C6-8A931A900FCA")]
    public interface IWorkSheet
    {
        [DispId(1)]
        IColumns Columns { get; }

        [DispId(2)]
        IRows Rows { get; }

        [DispId(3)]
        IRange Cells { get; }

        /// <summary>
        /// Cells and Range both return IRange, but under separate dispatch identifiers.
        /// </summary>
        [DispId(4)]
        IRange Range { get; }

        [DispId(5)]
        void Copy(object before, IWorkSheet workSheet);

        [DispId(6)]
        IWorkSheet Next { get; }

        [DispId(7)]
        string Name { get; set; }

        [DispId(8)]
        IPageSetup PageSetup { get; }

        [DispId(9)]
        IHPagebreaks HPagebreaks { get; }

        [DispId(10)]
        void Delete();

        [DispId(11)]
        IOutline Outline { get; }

        [DispId(12)]
        int Index { get; }

        [DispId(13)]
        IHyperlinks Hyperlinks { get; }

        [DispId(14)]
        void Protect();

        /// <summary>
        /// The two Protect overloads have different DispIds, so a late-bound caller chooses the
        /// variant with or without a password by number.
        /// </summary>
        [DispId(15)]
        void Protect(string password);

        [DispId(16)]
        void Select();

        [DispId(17)]
        void Activate();

        [DispId(18)]
        bool SaveToWord(object Doc);

        [DispId(19)]
        IRange UsedRange { get; }
    }
}
