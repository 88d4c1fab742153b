/*
 * Exposes Application to COM under a fixed Guid and ProgId. With ClassInterfaceType.None, clients
 * use its implemented interfaces, not a class interface.
 */
using System;
using System.Runtime.InteropServices;
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.OO 
{
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true),Guid("C65C033B-1B8B-389C-853A-CD7D6CA49C79"), ProgId("Lanrinix_ExcelConnector_OO_Application")]
	public class Lanrinix_ExcelConnector_OO_Application: Lanrinix.ExcelConnector.OO.Application
	{
		public Lanrinix_ExcelConnector_OO_Application()
		{
		}
	}
}
