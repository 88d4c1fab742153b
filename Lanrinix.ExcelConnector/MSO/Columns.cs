/*
 * Wraps an object's Columns collection. The constructor reads Columns once and keeps it in columns
 * for AutoFit, Group and Count. Each indexer call reads Columns again with the index as its
 * argument and wraps the result in a new Column.
 */
using Lanrinix.DynamicLinker;
using Lanrinix.ExcelConnector.Interfaces;

using System;
namespace Lanrinix.ExcelConnector.MSO
{
	internal class Columns:AbstractObjectClass,IColumns
	{
		private object columns;
		public Columns(object obj):base(obj)
		{
			columns=DynamicLink.Invoke(Object,"Columns",System.Reflection.BindingFlags.GetProperty,null);
		}

		public IColumn this[int index]
		{
			get
			{
				return new Column(DynamicLink.Invoke(Object,"Columns",System.Reflection.BindingFlags.GetProperty,new object[]{index}));
			}
		}

		public IColumn this[string  index]
		{
			get
			{
				return new Column(DynamicLink.Invoke(Object,"Columns",System.Reflection.BindingFlags.GetProperty,new object[]{index}));
			}
		}

		public void AutoFit()
		{
			DynamicLink.Invoke(columns,"AutoFit",System.Reflection.BindingFlags.InvokeMethod,null);
		}
		

		public void Group()
		{
			DynamicLink.Invoke(columns,"Group",System.Reflection.BindingFlags.InvokeMethod,null);
		}

		public int Count
		{
			get
			{
				// The cast unboxes, so it throws InvalidCastException unless Count comes back as a
				// boxed int.
				return (int)DynamicLink.Invoke(columns,"Count",System.Reflection.BindingFlags.GetProperty,null);
			}
		}
	}
}
