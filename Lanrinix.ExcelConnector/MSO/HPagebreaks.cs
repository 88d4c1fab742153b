/*
 * Adds a horizontal page break by calling Add by name on the wrapped collection, passing the given
 * Range's wrapped object.
 */
using System;
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.DynamicLinker;

namespace Lanrinix.ExcelConnector.MSO
{
	class HPagebreaks : AbstractObjectClass, IHPagebreaks
	{
		public HPagebreaks(object obj)
			: base(obj)
		{ }

		public void Add(IRange cell)
		{
			DynamicLink.Invoke(Object, "Add", BindingFlags.InvokeMethod, ((Range)cell).Object);
		}
	}
}
