/*
 * Wraps a worksheet collection for one workbook. Each Add overload and each indexer makes a
 * late-bound call on the collection and wraps the returned sheet in a new WorkSheet that shares
 * the WorkBook given at construction. Count reads the collection's Count property directly.
 */
using System;
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;
using Lanrinix.DynamicLinker;

namespace Lanrinix.ExcelConnector.MSO
{
	class WorkSheets : AbstractObjectClass, IWorkSheets
	{

		/// <summary>
		/// The owning workbook, handed to every WorkSheet this collection creates.
		/// </summary>
		private WorkBook workBook;

		public WorkSheets(object obj, WorkBook workBook)
			: base(obj)
		{
			this.workBook = workBook;
		}

		public IWorkSheet Add()
		{
			object workSheetObject = DynamicLink.Invoke(Object, "Add", BindingFlags.InvokeMethod);
			return new WorkSheet(workSheetObject, workBook);
		}

		public IWorkSheet Add(object after, IWorkSheet workSheet)
		{
			// The after argument is passed through untouched, ahead of the given sheet's wrapped
			// object, so its meaning follows the underlying Add's argument order.
			object workSheetObject = (DynamicLink.Invoke(Object, "Add", BindingFlags.InvokeMethod, after, ((WorkSheet)workSheet).Object));
			return new WorkSheet(workSheetObject, workBook);
		}

		/// <summary>
		/// Each read builds a fresh WorkSheet wrapper, so two reads of the same index give distinct
		/// wrappers.
		/// </summary>
		public IWorkSheet this[int index]
		{
			get
			{
				object workSheetObject = DynamicLink.Invoke(Object, "Item", BindingFlags.GetProperty, index);
				return new WorkSheet(workSheetObject, workBook);
			}
		}

		public IWorkSheet Add(IWorkSheet workSheet)
		{
			object workSheetObject = (DynamicLink.Invoke(Object, "Add", BindingFlags.InvokeMethod, ((WorkSheet)workSheet).Object));
			return new WorkSheet(workSheetObject, workBook);
		}

		public IWorkSheet this[string name]
		{
			get
			{
				object workSheetObject = DynamicLink.Invoke(Object, "Item", BindingFlags.GetProperty, name);
				return new WorkSheet(workSheetObject, workBook);
			}
		}

		public int Count
		{
			get
			{
				return (int)DynamicLink.Invoke(Object, "Count", BindingFlags.GetProperty);
			}
		}
	}
}
