/*
 * Implements IWorkSheets over a late-bound sheet collection by calling getCount, getByIndex,
 * getByName and insertNewByName by name. Indexers take one-based numbers and pass index - 1. Every
 * read wraps the sheet in a new WorkSheet tied to this collection. Count is queried anew on each
 * use, so Add reads it before and after inserting.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Lanrinix.DynamicLinker;
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.OO
{
	class WorkSheets : AbstractObjectClass, IWorkSheets
	{
		WorkBook parent;

		private WorkSheets(object obj)
			: base(obj)
		{
		}

		public WorkSheets(object obj, WorkBook parent) : this(obj)
		{
			this.parent = parent;
		}

		#region IWorkSheets Members

		public WorkBook Parent
		{
			get
			{
				return parent;
			}
		}

		/// <summary>
		/// Inserts at zero-based position i a sheet named "new" plus the current count; with 3
		/// sheets the name is "new3".
		/// </summary>
		private void Add(int i)
		{
			DynamicLink.Invoke(Object, "insertNewByName", BindingFlags.InvokeMethod, new object[] { "new" + Count.ToString(), i });
		}

		public IWorkSheet Add()
		{
			// Inserting at zero-based Count appends. Count has then grown by one, so this[Count]
			// is the new last sheet.
			Add((short)Count);
			return this[Count];
		}

		/// <summary>
		/// Gives the zero-based position of the last sheet whose Name matches, or -1 when none
		/// does. Each step builds a wrapper and queries Count again.
		/// </summary>
		private int Find(IWorkSheet workSheet)
		{
			int result = -1;
			for(int i=1; i <= Count; i++)
				if (this[i].Name == workSheet.Name)
					result = i - 1;
			return result;
		}

		public IWorkSheet Add(object after, IWorkSheet workSheet)
		{
			int position = Find(workSheet);
			// Inserts right after the found sheet. The result is read at position + 2 because the
			// indexer is one-based.
			Add(position + 1);
			return this[position + 2];
		}

		public IWorkSheet Add(IWorkSheet workSheet)
		{
			// The new sheet takes the found sheet's position, so it lands before that sheet and is
			// read back at position + 1. With no match, -1 is passed on as is.
			int position = Find(workSheet);
			Add(position);
			return this[position + 1];
		}

		public IWorkSheet this[int index]
		{
			get
			{
				return new WorkSheet(DynamicLink.Invoke(Object, "getByIndex", BindingFlags.InvokeMethod, new object[] { index - 1 }), this);
			}
		}

		public IWorkSheet this[string name]
		{
			get 
			{ 
                try	
				{
					return new WorkSheet(DynamicLink.Invoke(Object, "getByName", BindingFlags.InvokeMethod, new object[] { name }), this);
				}
				catch
				{
					// After any failure with the exact name, retries with '.' and then '-' passed
					// through Strings.Replace with '_'.
					string str = Strings.Replace(name, '.', '_');
                    str = Strings.Replace(str, '-', '_');
					return new WorkSheet(DynamicLink.Invoke(Object, "getByName", BindingFlags.InvokeMethod, new object[] { str }), this);
				}
			}
		}

		public int Count
		{
			get
			{
				return (int)DynamicLink.Invoke(Object, "getCount", BindingFlags.InvokeMethod, null);
			}
		}

		#endregion
	}
}
