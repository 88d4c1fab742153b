/*
 * Forwards Add to the wrapped collection. The anchor must be this namespace's Range, since any
 * other IRange casts to null and reading its Object then throws.
 */
using System;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.DynamicLinker;

namespace Lanrinix.ExcelConnector.MSO
{
	internal class Hyperlinks: AbstractObjectClass, IHyperlinks
	{
		public Hyperlinks(object obj):base(obj)
		{
		}

		public void Add(IRange anchor, string address, string subAddress)
		{
			DynamicLink.Invoke(this.Object, "Add", System.Reflection.BindingFlags.InvokeMethod, 
				new object[] {(anchor as Range).Object, address, subAddress});
		}
	}
}
