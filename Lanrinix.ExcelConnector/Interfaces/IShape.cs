/*
 * Exposes a shape's text frame to COM clients through dispatch identifier 1.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("5A9EA5E9-17DC-32BD-BECB-313B8C442B15")]
    public interface IShape
    {
        [DispId(1)]
        ITextFrame TextFrame { get; }
    }
}
