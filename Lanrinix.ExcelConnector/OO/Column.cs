/*
 * Wraps one column of a sheet along with its 0-based Index, the raw columns collection and the
 * owning Columns wrapper. AutoFit and ColumnWidth act on the column object and Insert acts on the
 * collection. Copy goes through the parent's sheet to copy a full-height cell range.
 */
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.DynamicLinker;
using System;

namespace Lanrinix.ExcelConnector.OO
{
	internal class Column:HasIndex,IColumn
	{
		private object column;
		private object columns;
		private Columns parent;

		public Column(object obj,Columns parent)
		{
			column=obj;
			this.parent=parent;
		}

		public Column(object obj,int index,Columns parent):this(obj,parent)
		{
			// Index is 0-based: a column created with index 3 gets Index 2.
			Index=index-1;
		}

		public Column(object obj,int index,object columns,Columns parent):this(obj,index,parent)
		{
			this.columns=columns;
		}

		public Columns Parent
		{
			get
			{
				return parent;
			}
		}

		public void AutoFit()
		{
			DynamicLink.Invoke(column,"optimalWidth",System.Reflection.BindingFlags.SetProperty,new object[]{true});
		}

		public void Insert()
		{
			// Only the four-argument constructor sets columns. insertByIndex(Index, 1) adds one
			// column at this column's position.
			DynamicLink.Invoke(columns,"insertByIndex",System.Reflection.BindingFlags.InvokeMethod,new object[]{Index,1});
		}

		public double ColumnWidth 
		{
			get 
			{ 
				// The stored width is divided by 1000 and by Consts.CoefCol on read, and
				// multiplied by both on write. The int cast truncates, so reading back a set value
				// can give slightly less.
				return Convert.ToDouble(DynamicLink.Invoke(column,"width",System.Reflection.BindingFlags.GetProperty,null))/1000/Consts.CoefCol; 
			}
			set
			{
				DynamicLink.Invoke(column,"width",System.Reflection.BindingFlags.SetProperty,new object[]{(int)(value*1000*Consts.CoefCol)});
			}
		}
		
		public void Copy(IColumn column)
		{
			object workSheet=this.Parent.ParentWorkSheet.Object;
			object rows=DynamicLink.Invoke(workSheet,"getRows",System.Reflection.BindingFlags.InvokeMethod,null);
			int count=(int)DynamicLink.Invoke(rows,"Count",System.Reflection.BindingFlags.GetProperty,null);
			// The source covers rows 0 to count-1 of this column and the target is row 0 of the
			// other column. The other column must be a Column from this namespace.
			object fromRange=DynamicLink.Invoke(workSheet,"getCellRangeByPosition",System.Reflection.BindingFlags.InvokeMethod,new object[]{Index,0,Index,count-1});
			object rangeAddress=DynamicLink.Invoke(fromRange,"getRangeAddress",System.Reflection.BindingFlags.InvokeMethod,null);
			object toCell=DynamicLink.Invoke(workSheet,"getCellByPosition",System.Reflection.BindingFlags.InvokeMethod,new object[]{(column as Column).Index,0});
			object cellAddress=DynamicLink.Invoke(toCell,"getCellAddress",System.Reflection.BindingFlags.InvokeMethod,null);
			DynamicLink.Invoke(workSheet,"copyRange",System.Reflection.BindingFlags.InvokeMethod,new object[]{cellAddress,rangeAddress});
		}
	}
}
