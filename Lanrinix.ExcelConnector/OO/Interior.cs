/*
 * ColorIndex sets the wrapped object's cellBackColor to the color that Colors.Item returns for the
 * index. With no wrapped object it only calls Application.NotImplement, and Pattern does the same.
 */
using System;
namespace Lanrinix.ExcelConnector.OO
{
	using Lanrinix.DynamicLinker;
	using Lanrinix.ExcelConnector.Interfaces;

	internal class Interior:AbstractObjectClass,IInterior
	{
		public Interior(object obj):base(obj)
		{

		}

		public int ColorIndex { 
			set 
			{ 
				if(Object!=null)
					DynamicLink.Invoke(Object,"cellBackColor",System.Reflection.BindingFlags.SetProperty,new object[]{Colors.Item(value)});
				else
					Application.NotImplement("ColorIndex");
			}
		}
		public Consts.Pattern Pattern 
		{
			set
			{
				Application.NotImplement("Pattern");
			}
		}
	}
}
