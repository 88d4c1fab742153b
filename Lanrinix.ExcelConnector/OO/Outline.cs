/*
 * Wraps an outline object; setting AutomaticStyles only passes its name to
 * Application.NotImplement.
 */
using Lanrinix.DynamicLinker;
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.OO
{
	internal class Outline:AbstractObjectClass,IOutline
	{
		public Outline(object obj) :base(obj)
		{
		}

		public bool AutomaticStyles
		{
			set
			{
				Application.NotImplement("AutomaticStyles");
			}
		}
	}
}
