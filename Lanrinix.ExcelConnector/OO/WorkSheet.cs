/*
 * Wraps one sheet and keeps its parent WorkSheets wrapper plus that wrapper's raw collection for
 * copy, delete and navigation. Columns, Rows, Cells and Range build a new wrapper over the same
 * sheet on every read. UsedRangeAddress finds the used area with a sheet cursor. SelectUsedRange
 * selects that area through a dispatch, and SaveToWord depends on that selection to export only
 * those cells as HTML into another document object.
 */
namespace Lanrinix.ExcelConnector.OO
{
	using System;
	using Lanrinix.DynamicLinker;

	using Lanrinix.ExcelConnector.Interfaces;

	internal class WorkSheet:AbstractObjectClass,IWorkSheet
	{
		object workSheets;
		WorkSheets parent;
		private WorkSheet(object obj):base(obj)
		{}

		public WorkSheet(object obj,WorkSheets workSheets):this(obj)
		{
			parent=workSheets;
			// The raw collection is read from parent once, so the public constructor needs a
			// non-null WorkSheets or parent.Object throws.
			this.workSheets=parent.Object;
		}

		public WorkSheets Parent
		{
			get
			{
				return parent;
			}
		}

		public IColumns Columns
		{
			get
			{
				return new Columns(Object,Object,this);
			}
		}

		public IRows Rows
		{
			get
			{
				return new Rows(Object,Object,this);
			}
		}

		public IRange Cells
		{
			get
			{
				return new Range(Object,this);
			}
		}

		public IRange Range
		{
			get
			{
				return new Range(Object,this);
			}
		}

		public void Copy(object before,IWorkSheet workSheet)
		{
			string name=(string)DynamicLink.Invoke(Object,"Name",System.Reflection.BindingFlags.GetProperty,null);
			int count=(int)DynamicLink.Invoke(workSheets,"Count",System.Reflection.BindingFlags.GetProperty,null);
			// The copy is named with the sheet name plus "_" and the sheet count, and placed at
			// position count, past the last sheet. Copying "Data" in a three-sheet document makes
			// "Data_3" at index 3, which getByIndex then reads.
			DynamicLink.Invoke(workSheets,"copyByName",System.Reflection.BindingFlags.InvokeMethod,new object[]{name,name+"_"+count.ToString(),count});
			workSheet=new WorkSheet(DynamicLink.Invoke(workSheets,"getByIndex",System.Reflection.BindingFlags.InvokeMethod,new object[]{count}),Parent);
		}

		public IWorkSheet Next 
		{
			get
			{
				object obj=null;
				// At the last sheet obj stays null, and a wrapper over null is returned instead of
				// null. With three sheets, Index 2 gives 3 < 3, which is false.
				if(Index+1<(int)DynamicLink.Invoke(workSheets,"getCount",System.Reflection.BindingFlags.InvokeMethod,null))
					obj=DynamicLink.Invoke(workSheets,"getByIndex",System.Reflection.BindingFlags.InvokeMethod,new object[]{Index+1});
				return new WorkSheet(obj,parent);
			}
		}

		public int Index
		{
			get
			{
				var obj = DynamicLink.Invoke(Object, "getRangeAddress", System.Reflection.BindingFlags.InvokeMethod, null);
				var obj2 = DynamicLink.Invoke(obj, "Sheet", System.Reflection.BindingFlags.GetProperty, null);
				// The sheet number arrives as a boxed Int16 and has to be unboxed as Int16 before
				// it is widened to int.
				return Convert.ToInt32((Int16)obj2);
			}
		}

		public string Name
		{
			get
			{
				return (string)DynamicLink.Invoke(this.Object,"Name",System.Reflection.BindingFlags.GetProperty,null);
			}
			set
			{
				DynamicLink.Invoke(this.Object,"Name",System.Reflection.BindingFlags.SetProperty,new object[]{value});
			}
		}

		public IPageSetup PageSetup
		{
		get
		{
			Application.NotImplement("PageSetup");
			return new PageSetup(null);
		}
		}

		public IHPagebreaks HPagebreaks
		{
		get
		{
			Application.NotImplement("HPagebreaks");
			return new HPagebreaks(null);
		}
		}

		public void Delete()
		{
			DynamicLink.Invoke(workSheets,"removeByName",System.Reflection.BindingFlags.InvokeMethod,new object[]{Name});
		}

		public IOutline Outline 
		{
			get
			{
				Application.NotImplement("Outline");
				return new Outline(null);
			}
		}

		public IHyperlinks Hyperlinks
		{
			get
			{
				Application.NotImplement("Hyperlinks");
				return new Hyperlinks(null);
			}
		}

		public void Protect()
		{
			Application.NotImplement("Protect");
		}

		public void Protect(string Password)
		{
			Application.NotImplement("Protect");
		}

		public void Select()
		{
			Application.NotImplement("Select");
		}

		public void Activate()
		{
			Application.NotImplement("Activate");
		}

		private string UsedRangeAddress
		{
			get
			{
				var cursor=DynamicLink.InvokeMethod(Object, "createCursor");
				// False keeps the cursor collapsed at the start of the used area. True on the next
				// call expands it to the end, so the cursor spans the whole used area.
				DynamicLink.InvokeMethod(cursor,"gotoStartOfUsedArea", false);
				DynamicLink.InvokeMethod(cursor, "gotoEndOfUsedArea", true);

				var rangeAddress = DynamicLink.InvokeMethod(cursor, "getRangeAddress");
				int startColumn = (int)DynamicLink.InvokeGetProperty(rangeAddress, "StartColumn");
				int startRow = (int)DynamicLink.InvokeGetProperty(rangeAddress, "StartRow");
				int endColumn = (int)DynamicLink.InvokeGetProperty(rangeAddress, "EndColumn");
				int endRow = (int)DynamicLink.InvokeGetProperty(rangeAddress, "EndRow");

				// Cursor addresses are 0-based and MakeAddress takes 1-based row and column. Rows
				// 0-9 and columns 0-2 give MakeAddress(1,1) + ":" + MakeAddress(10,3).
				return Strings.MakeAddress(startRow+1, startColumn+1) + ":" + Strings.MakeAddress(endRow+1, endColumn+1);
			}
		}

		private bool SelectUsedRange()
		{
			string address=this.UsedRangeAddress;
			// "A1:A1" with an empty A1 is an empty sheet, so nothing is selected and false is returned.
			if(address!="A1:A1" || !"".Equals(this.Range[1,1].Value))
			{
				// The dispatch goes to the object two parents up. The selection it makes is what
				// SaveToWord's SelectionOnly export writes.
				DynamicLink.DispatchHelper(Parent.Parent.Object, ".uno:GoToCell", new object[]{DynamicLink.AddPropertyValues("ToPoint", address)});
				return true;
			}
			else
				return false;
		}

		public bool SaveToWord(object Doc)
		{

			if(this.SelectUsedRange())
			{
				// GetTempFileName creates the file at path; it and the .htm export are deleted
				// afterward, also when the export or InsertFile throws.
				string path=System.IO.Path.GetTempFileName();
				string file=path+".htm";

				try
				{
					// Saves through the HTML filter with SelectionOnly set, so the file holds only
					// the range selected above. The URL comes from PathConverter, while InsertFile
					// gets the plain path.
					DynamicLink.DispatchHelper(Parent.Parent.Object, ".uno:SaveAs", new object[]{
						DynamicLink.AddPropertyValues("URL", DynamicLink.PathConverter(file)), 
						DynamicLink.AddPropertyValues("FilterName", "HTML (StarCalc)"), 
						DynamicLink.AddPropertyValues("SelectionOnly", true)});

					DynamicLink.Invoke(Doc, "InsertFile", System.Reflection.BindingFlags.InvokeMethod, new object[] {file});
				}
				finally
				{
					System.IO.File.Delete(path);
					System.IO.File.Delete(file);
				}
				// This is reached only when both the export and the insert returned. An exception
				// reaches the caller instead of a false result.
				return true;
			}
			else
				return false;
		}

		public IRange UsedRange 
		{
			get
			{
				// Each read scans the used area again and indexes Range by the resulting address
				// string.
				return this.Range [this.UsedRangeAddress];
			}
		}
	}
}
