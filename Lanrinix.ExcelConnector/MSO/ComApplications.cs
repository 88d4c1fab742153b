using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector.MSO
{
    /// <summary>
    /// Represents an entry point for MSO format files that can be instantiated 
    /// from the namespace (can be instantiated from the com)..
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [System.Runtime.InteropServices.Guid("1041E4DA-A4B6-3955-8E0F-4FB82CEFB15B")]
    [ProgId("Lanrinix_ExcelConnector_MSO_Application")]
    public class Lanrinix_ExcelConnector_MSO_Application : MSO.Application
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Application"/> class.
        /// </summary>
        public Lanrinix_ExcelConnector_MSO_Application()
            : base(false)
        {
        }

    }

    /// <summary>
    /// Represents an entry point for MSO format files that can be instantiated 
    /// from the namespace (can be instantiated from the com)..
    /// </summary>
    [ProgId("Lanrinix_ExcelConnector_MSO_ActiveApp")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [System.Runtime.InteropServices.Guid("071D79D9-2EB2-490d-A80D-366AB3394BD3")]
    public class Lanrinix_ExcelConnector_MSO_ActiveApp : MSO.Application
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Application"/> class.
        /// </summary>
        public Lanrinix_ExcelConnector_MSO_ActiveApp()
            : base(true)
        {
        }

    } 
}
