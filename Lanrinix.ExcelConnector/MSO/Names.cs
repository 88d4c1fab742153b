/*
 * Add hands the name and the range's wrapped object to the collection's Add. A range not derived
 * from AbstractObjectClass casts to null and throws.
 */
using System;
using Lanrinix.DynamicLinker;
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.MSO
{
	internal class Names:AbstractObjectClass,INames
	{
		public Names(object obj):base(obj)
		{
		}

		public void Add(string name,IRange range)
		{
			DynamicLink.Invoke(Object,"Add",System.Reflection.BindingFlags.InvokeMethod,new object[]{name,(range as AbstractObjectClass).Object});
		}
	}
}
