/*
 * Cell comment from IRange.Comment: visibility is write-only, Text is a method that takes the
 * text, and Shape gives its drawing object.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("007C7DB3-7430-3793-A3DF-ED325FDA2710")]
    public interface IComment
    {
        [DispId(1)]
        bool Visible { set; }
        [DispId(2)]
        void Text(string text);
        [DispId(3)]
        IShape Shape { get; }
    }
}
