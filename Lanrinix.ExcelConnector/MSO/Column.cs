/*
 * Wraps a spreadsheet column and forwards AutoFit, Insert, Copy and ColumnWidth to it by name
 * through DynamicLink late binding, using the wrapped object from the base class.
 */
using System;
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.DynamicLinker;

namespace Lanrinix.ExcelConnector.MSO
{
	class Column : AbstractObjectClass, IColumn
	{
		public Column(object obj)
			: base(obj)
		{ }

		public void AutoFit()
		{
			DynamicLink.Invoke(Object, "AutoFit", BindingFlags.InvokeMethod);
		}
		public void Insert()
		{
			DynamicLink.Invoke(Object, "Insert", BindingFlags.InvokeMethod);
		}

		public double ColumnWidth
		{
			get
			{
				return (double)DynamicLink.Invoke(Object, "ColumnWidth", BindingFlags.GetProperty);
			}
			set
			{
				DynamicLink.Invoke(Object, "ColumnWidth", BindingFlags.SetProperty, value);
			}
		}

		public void Copy(IColumn column)
		{
			// The target must be a Column from this namespace, since it is cast to reach its
			// wrapped object.
			DynamicLink.Invoke(Object, "Copy", BindingFlags.InvokeMethod, ((Column)column).Object);
		}

	}
}
