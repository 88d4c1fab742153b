/*
 * Keeps the spreadsheet documents opened through one UNO desktop object. Each Add loads a document
 * with loadComponentFromUrl, stores it in a list and sets its window's visibility from the owning
 * Application's Visible. Count and the one-based indexer see only documents added here.
 */
namespace Lanrinix.ExcelConnector.OO
{
	using System;
	using System.Collections;
	using Lanrinix.DynamicLinker;

	using Lanrinix.ExcelConnector.Interfaces;

	internal class WorkBooks:AbstractObjectClass,IWorkBooks
	{
		private Application parent;
		/// <summary>
		/// Raw documents in the order they were added; entry i is workbook i+1.
		/// </summary>
		private IList workBooksList=new ArrayList();
		private WorkBooks(object obj):base(obj)
		{
		}

		public WorkBooks(object obj,Application application):this(obj)
		{
			parent=application;
		}

		public void SetVisible()
		{
			if(workBooksList.Count>0)
			{
				for(int i=0;i<workBooksList.Count;i++)
				{
					SetVisible(workBooksList[i]);
				}
			}
		}

		public IApplication Parent
		{
			get
			{
				return parent;
			}
		}

		/// <summary>
		/// Visibility is set on the container window, reached from the document through its
		/// controller and frame.
		/// </summary>
		private void SetVisible(object doc)
		{
			object controller=DynamicLink.Invoke(doc,"getCurrentController",System.Reflection.BindingFlags.InvokeMethod,null);
			object frame=DynamicLink.Invoke(controller,"getFrame",System.Reflection.BindingFlags.InvokeMethod,null);
			object window=DynamicLink.Invoke(frame,"getContainerWindow",System.Reflection.BindingFlags.InvokeMethod,null);
			DynamicLink.Invoke(window,"setVisible",System.Reflection.BindingFlags.InvokeMethod,new object[]{parent.Visible});
		}

		private WorkBook AddFunc(object[] arg)
		{
			object obj=DynamicLink.Invoke(Object,"loadComponentFromUrl",System.Reflection.BindingFlags.InvokeMethod,arg);
			workBooksList.Add(obj);
			SetVisible(obj);
			return new WorkBook(obj,parent);
		}

		public IWorkBook Add()
		{
			return AddFunc(new object[]{"private:factory/scalc", "_blank", 0, new object[]{}});
		}

		public IWorkBook Add(string template)
		{
			// Passes the path as a file URL, with AsTemplate true as the only load property.
			return AddFunc(new object[]{Strings.PathConverter(template),"_blank",0,new object[]{DynamicLink.AddPropertyValues("AsTemplate",true)}});
		}

		public IWorkBook this[int  index]
		{
			get
			{
				// Index 0, negatives and anything past Count give null; each read wraps a new
				// WorkBook.
				if(index-1<workBooksList.Count && index>0)
					return new WorkBook(workBooksList[index-1],Parent);
				else
					return null;
		}
		}

		public int  Count
		{
			get
			{
				return workBooksList.Count;
			}
		}
	}
}
