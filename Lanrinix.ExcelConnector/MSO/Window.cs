/*
 * FreezePanes selects the cell at row and column on the active sheet, then sets FreezePanes to
 * true. The freeze call is given no position, so the select must come first.
 */
namespace Lanrinix.ExcelConnector.MSO
{
	using System;
	using Lanrinix.DynamicLinker;
	using Lanrinix.ExcelConnector.Interfaces;

	internal class Window:AbstractObjectClass,IWindow
	{
		public Window(object obj):base(obj)
		{
		}

		public void FreezePanes( int row, int column)
		{
			WorkSheet workSheet=new WorkSheet(DynamicLink.Invoke(Object,"ActiveSheet",System.Reflection.BindingFlags.GetProperty,null),null);
			workSheet.Range[row,column].Select();
			DynamicLink.Invoke(Object,"FreezePanes",System.Reflection.BindingFlags.SetProperty,new object[]{true});
		}
	}
}
