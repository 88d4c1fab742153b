/*
 * Exposes a single write-only switch for automatic outline styles.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.Interfaces
{
    [Guid("3517D2E3-D26F-3595-BE14-01620938CAC9")]
    public interface IOutline
    {
        [DispId(1)]
        bool AutomaticStyles { set; }
    }
}
