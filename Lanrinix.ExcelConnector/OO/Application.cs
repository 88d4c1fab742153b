/*
 * Creates a COM object from the service manager ProgID and gets a Desktop instance from it. That
 * Desktop is exposed through a WorkBooks collection. The service manager goes into the static
 * DynamicLink.ServiceManager, which each new Application overwrites. Disconnect and the finalizer
 * both end in Dispose.
 */
namespace Lanrinix.ExcelConnector.OO
{
	using System;
	using System.Runtime.InteropServices;
	using Lanrinix.DynamicLinker;
	using Lanrinix.ExcelConnector.Interfaces;

	[ComVisible(false)]
	public class Application:IApplication,IDisposable
	{
		private object excelApplication;
		private WorkBooks workBooks;
		private bool visible;

		public Application()
		{
			try
			{
				DynamicLink.ServiceManager=Microsoft.VisualBasic.Interaction.CreateObject("com.sun.star.ServiceManager");
				// The Desktop is kept in excelApplication and passed, together with this
				// Application, to WorkBooks.
				excelApplication=DynamicLink.Invoke(DynamicLink.ServiceManager,"createinstance",System.Reflection.BindingFlags.InvokeMethod,new object[]{"com.sun.star.frame.Desktop"});
				workBooks=new WorkBooks(excelApplication,this);
				visible=true;
			}
			catch(Exception e)
			{
				// A failure in any step above, including a ProgID that CreateObject cannot
				// resolve, is rethrown as one Exception. It carries the CalcNotFound resource text
				// and keeps the cause as its inner exception.
				throw new Exception(Lanrinix.ExcelConnector.Properties.Resource.CalcNotFound,e);
			}
		}

		public IWorkBooks WorkBooks
		{
			get
			{
				return workBooks;
			}
		}

		public bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				visible=value;
				workBooks.SetVisible();
			}
		}

		public static void NotImplement(string name)
		{
		}

		private void ScreenUpd(object doc,bool value)
		{
			object controller=DynamicLink.Invoke(doc,"getCurrentController",System.Reflection.BindingFlags.InvokeMethod,null);
			object frame=DynamicLink.Invoke(controller,"getFrame",System.Reflection.BindingFlags.InvokeMethod,null);
			object window=DynamicLink.Invoke(frame,"getContainerWindow",System.Reflection.BindingFlags.InvokeMethod,null);
			DynamicLink.Invoke(window,"Enable",System.Reflection.BindingFlags.SetProperty,new object[]{value});
		}

		public bool ScreenUpdating
		{
			set
			{
				NotImplement("ScreenUpdating");
			}
		}

		public IWorkBook ActiveWorkbook
		{
			get
			{
				// Item 1 of WorkBooks is returned; nothing here tracks which document is active.
				return this.WorkBooks[1];
			}
		}

		public bool DisplayAlerts
		{
			set
			{
				NotImplement("DisplayAlerts");
			}
		}

		public IWindow ActiveWindow
		{
			get
			{
				// Casts ActiveWorkbook to WorkBook to reach its document object, and wraps that
				// document's current controller in a Window.
				return new Window(DynamicLink.Invoke((ActiveWorkbook as WorkBook).Object,"getCurrentController",System.Reflection.BindingFlags.InvokeMethod,null));
			}
		}

		public void Disconnect()
		{
			Dispose();
		}

		public IRange Selection
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Also run from the finalizer; the Desktop reference is released once, and not at all
		/// when the constructor failed.
		/// </summary>
		public void Dispose()
		{
			if(excelApplication!=null && Marshal.IsComObject(excelApplication))
				Marshal.ReleaseComObject(excelApplication);
			excelApplication=null;
			// GetTotalMemory(true) forces a full collection before returning, and GC.Collect(0)
			// then collects generation 0 again.
			GC.GetTotalMemory(true);
			GC.Collect(0);
		}

		~Application()
		{
			Dispose();
		}
	}
}
