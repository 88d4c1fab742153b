namespace Lanrinix.ExcelConnector.OO
{
	using System;
	using Lanrinix.DynamicLinker;
	using Lanrinix.ExcelConnector.Interfaces;

	internal class Hyperlinks : AbstractObjectClass,IHyperlinks
	{
		public Hyperlinks(object obj) : base(obj)
		{
		}

		/// <summary>
		/// The anchor must be a Calc Range, because its Object is passed through.
		/// </summary>
		public void Add(IRange anchor,string address,string subAddress)
		{
			DynamicLink.Invoke(Object,"Add",System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.InvokeMethod,new object[]{(anchor as Range).Object,address,subAddress});
		}
	}
}
