/*
 * Exposes the font of a character span returned by IRange.Characters.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("EA6AA791-2635-316E-87C8-78561CD2D075")]
    public interface ICharacters
    {
        [DispId(1)]
        IFont Font { get; }
    }
}
