/*
 * Wraps a row object and forwards most members through DynamicLink.Invoke to the property or
 * method of the same name on it. Font and Interior build a new wrapper on every read. Copy picks a
 * private overload from the runtime type of its destination.
 */
namespace Lanrinix.ExcelConnector.MSO
{
	using System;
	using Lanrinix.DynamicLinker;
	using Lanrinix.ExcelConnector.Interfaces;

	internal class Row:AbstractObjectClass,IRow
	{
		public Row(object obj):base(obj)
		{
		}

		public void AutoFit()
		{
			DynamicLink.Invoke(Object,"AutoFit",System.Reflection.BindingFlags.InvokeMethod,null);
		}

		public void Insert()
		{
			DynamicLink.Invoke(Object,"Insert",System.Reflection.BindingFlags.InvokeMethod,null);
		}

		public double RowHeight
		{
			set
			{
				DynamicLink.Invoke(Object,"RowHeight",System.Reflection.BindingFlags.SetProperty,new object[]{value});
			}
			get
			{
				// The result is unboxed straight to double, so any other boxed numeric type throws
				// InvalidCastException.
				return (double)DynamicLink.Invoke(Object,"RowHeight",System.Reflection.BindingFlags.GetProperty,null);
			}
		}

		private void Copy(IRow row)
		{
			DynamicLink.Invoke(Object,"Copy",System.Reflection.BindingFlags.InvokeMethod,new object[]{(row as Row).Object});
		}

		private void Copy(IRange range)
		{
			DynamicLink.Invoke(Object,"Copy",System.Reflection.BindingFlags.InvokeMethod,new object[]{(range as Range).Object});
		}
			
		/// <summary>
		/// Row and Range destinations go on to the private overloads, which pass their wrapped
		/// object to Copy. Null, or any other type, fails both tests and nothing is copied.
		/// </summary>
		public void Copy(object destination)
		{
			if(destination is Row)
				this.Copy(destination as Row);
			else if(destination is Range)
				this.Copy(destination as Range);
		}

		public void Delete()
		{
			DynamicLink.Invoke(Object,"Delete",System.Reflection.BindingFlags.InvokeMethod,null);
		}
	
		public void ClearContents()
		{
			DynamicLink.Invoke(Object,"ClearContents",System.Reflection.BindingFlags.InvokeMethod,null);
		}

		public string NumberFormat
		{
			set
			{
				DynamicLink.Invoke(Object,"NumberFormat",System.Reflection.BindingFlags.SetProperty,new object[]{value});
			}
		}

		public Consts.HorizontalAlignment HorizontalAlignment 
		{
			set
			{
				DynamicLink.Invoke(Object,"HorizontalAlignment",System.Reflection.BindingFlags.SetProperty,new object[]{value});
			}
		}

		public IFont Font
		{
			get
			{
				// Each access reads the property again and wraps it in a new Font, and Interior
				// below does the same.
				return new Font(DynamicLink.Invoke(Object,"Font",System.Reflection.BindingFlags.GetProperty,null));
			}
		}

		public IInterior Interior 
		{
			get 
			{
				return new Interior(DynamicLink.Invoke(Object,"Interior",System.Reflection.BindingFlags.GetProperty,null));
			}
		}

	}
}
