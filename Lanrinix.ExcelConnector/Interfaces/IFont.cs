/*
 * Font settings shared by ranges and character spans, all readable and writable. MSO.Font
 * implements each property with a late-bound get or set of the same name. Underline is typed bool
 * here, while that implementation reads it as a style number.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("D16B0C30-3246-3242-86BD-95C2BC887F4A")]
    public interface IFont
    {
        [DispId(1)]
        double Size
        {
            get;
            set;
        }
        [DispId(2)]
        bool Bold
        {
            get;
            set;
        }
        [DispId(3)]
        bool Italic
        {
            get;
            set;
        }
        [DispId(4)]
        bool Underline
        {
            get;
            set;
        }
        [DispId(5)]
        string Name
        {
            get;
            set;
        }
        [DispId(6)]
        bool Superscript
        {
            get;
            set;
        }
        [DispId(7)]
        bool Subscript
        {
            get;
            set;
        }
    }
}
