/*
 * Add only passes "Add" to Application.NotImplement and does not use the range.
 */
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.OO
{
	internal class Names:INames
	{
		public Names()
		{
		}

		public void Add(string name,IRange range)
		{
			Application.NotImplement("Add");
		}
	}
}
