/*
 * Describes a COM-visible workbook collection: Add creates a workbook with or without a template,
 * and the integer indexer is the default member.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("8564DF1D-8C8D-3345-8B43-14683CC41924")]
    public interface IWorkBooks
    {
        [DispId(1)]
        IWorkBook Add(string template);

        [DispId(2)]
        IWorkBook Add();

        [DispId(0)]
        IWorkBook this[int index] { get; }

        [DispId(3)]
        int Count { get; }
    }
}
