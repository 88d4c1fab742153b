/*
 * Main COM interface of the connector. A range gives access to its columns, rows, font, fill,
 * borders, comment, sheet and cells, and to its value, text and formula. It also offers edits such
 * as merge, copy, sort, insert, delete and clear. Enum-typed members take the codes from Consts.
 * FormulaR1C1, NumberFormat and both alignments are write-only, so their current values cannot be
 * read through this interface.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("C4057E44-87CF-3F57-86B6-2FD8E97CD5F9")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRange
    {
        [DispId(1)]
        void Merge();

        [DispId(2)]
        IColumns Columns { get; }
        [DispId(3)]
        IRows Rows { get; }

        [DispId(4)]
        object Value { get; set; }

        /// <summary>
        /// Write-only. Consts.ConvertR1C1 rewrites references in text of this R1C1 form.
        /// </summary>
        [DispId(5)]
        string FormulaR1C1 { set; }

        /// <summary>
        /// Top and Left are read-only and typed uint.
        /// </summary>
        [DispId(6)]
        uint Top
        {
                get;
           
        }

        [DispId(7)]
        uint Left
        {
            get;
           
        }

        [DispId(8)]
        string NumberFormat { set; }

        [DispId(9)]
        Consts.VerticalAlignment VerticalAlignment { set; }

        [DispId(10)]
        Consts.HorizontalAlignment HorizontalAlignment { set; }

        [DispId(11)]
        bool WrapText { get; set; }

        [DispId(12)]
        IFont Font { get; }

        [DispId(13)]
        IInterior Interior { get; }

        [DispId(14)]
        double ColumnWidth { get; set; }

        [DispId(15)]
        double RowHeight { get; set; }

        [DispId(16)]
        string Text { get; set; }

        [DispId(17)]
        IBorders Borders { get; }

        [DispId(18)]
        void Copy(IRange destination);
        
        /// <summary>
        /// DispId 0 is the COM default member, so late-bound callers reach this two-argument
        /// indexer without naming it.
        /// </summary>
        [DispId(0)]
        IRange this[object arg1, object arg2] { get; }
        /// <summary>
        /// COM dispatch members cannot be overloaded, so this indexer, like the second Delete and
        /// Sort, has its own DispId.
        /// </summary>
        [DispId(19)]
        IRange this[object arg1] { get; }

        [DispId(20)]
        void Delete(Consts.DeleteShift deleteShift);

        [DispId(21)]
        void Delete();

        [DispId(22)]
        void BorderAround(Consts.LineStyle lineStyle);

        /// <summary>
        /// Returns a span of the cell text whose Font formats only that part; start and length are
        /// passed on as given.
        /// </summary>
        [DispId(23)]
        ICharacters Characters(int start, int length);

        [DispId(24)] 
        void Sort(IRange range);

        [DispId(25)]
        void Sort(IRange range, Consts.SortOrder order);

        [DispId(26)]
        bool Hidden { get; set; }
        [DispId(27)]
        void AutoOutline();

        [DispId(28)]
        void ClearOutline();

        [DispId(29)]
        void ClearContents();

        [DispId(30)]
        void AddComment();

        [DispId(31)]
        IComment Comment { get; }
        [DispId(32)]
        void Insert(Consts.InsertShift insertShift);

        [DispId(33)]
        void Clear();

        [DispId(34)]
        Consts.TextOrientation Orientation { get; set; }
        [DispId(35)]
        void Select();

        [DispId(36)]
        IWorkSheet WorkSheet { get; }

        [DispId(37)]
        IRange Cells { get; }

        [DispId(38)]
        void RoundValue(object value, int digits);

        [DispId(39)]
        string Address { get; }
    }
}
