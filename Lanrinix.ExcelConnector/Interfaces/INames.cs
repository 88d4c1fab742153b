/*
 * Adds a named range, binding the given name to an IRange.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("76CCFF41-E4CC-4cd0-9FEE-AF4E218FA25E")]
    public interface INames
    {
        [DispId(1)]
        void Add(String name, IRange range);
    }
}
