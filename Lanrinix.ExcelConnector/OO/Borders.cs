/*
 * Edits the lines of a range's table border. The indexer maps a BorderType to a line property
 * name, reads that line into border and returns this same object, so a chained setter applies to
 * that line. Without a prior index, the setters visit each value from EdgeLeft to
 * InsideHorizontal. After a change the border object is written to range's tableBorder.
 */
namespace Lanrinix.ExcelConnector.OO
{
	using System;
	using Lanrinix.DynamicLinker;
	using Lanrinix.ExcelConnector.Interfaces;

	internal class Borders:AbstractObjectClass,IBorders
	{
		private object border;
		private string lineType;
		private object range;
		public Borders(object obj):base(obj)
		{
		}

		/// <summary>
		/// Only this constructor sets range, and both setters write tableBorder to it.
		/// </summary>
		public Borders(object obj,object range):this(obj)
		{
			this.range=range;
		}

		public IBorders this[int index] 
		{
			get 
			{
				switch(index)
				{
					case (int)Consts.BorderType.EdgeLeft:
						lineType="leftLine";
						break;
					case (int)Consts.BorderType.EdgeTop:
						lineType="topLine";
						break;
					case (int)Consts.BorderType.EdgeBottom:
						lineType="bottomLine";
						break;
					case (int)Consts.BorderType.EdgeRight:
						lineType="rightLine";
						break;
					case (int)Consts.BorderType.InsideVertical:
						lineType="verticalLine";
						break;
					case (int)Consts.BorderType.InsideHorizontal:
						lineType="horizontalLine";
						break;
				}
				// An index that matches no case leaves lineType as it was, so the previous line
				// name is read again.
				border=DynamicLink.Invoke(Object,lineType,System.Reflection.BindingFlags.GetProperty,null); 
				return this;
			}
		}

		public Consts.LineStyle LineStyle
		{
			set
			{
			}
		}

		public Consts.Weight Weight
		{
			set
			{
				// A weight with no case keeps its enum value as the width. HairLine, Thin, Medium
				// and Thick become 1, 20, 100 and 200.
				UInt32 lineWidth=(UInt32)value;

				switch(value)
				{
					case Consts.Weight.HairLine:
						lineWidth=1;
						break;
					case Consts.Weight.Thin:
						lineWidth=20;
						break;
					case Consts.Weight.Thick:
						lineWidth=200;
						break;
					case Consts.Weight.Medium:
						lineWidth=100;
						break;
				}
				// Once any line has been indexed, border stays set on this object. Later calls
				// made without an index then change only that last line.
				if(border==null)
				{
					for(int i=(int)Consts.BorderType.EdgeLeft;i<=(int)Consts.BorderType.InsideHorizontal;i++)
						this[i].Weight=value;
				}
				else
				{
					DynamicLink.Invoke(border,"innerLineWidth",System.Reflection.BindingFlags.SetProperty,new object[]{lineWidth});
					// The changed line is stored back under the same lineType before the whole
					// object goes to range.
					DynamicLink.Invoke(Object,lineType,System.Reflection.BindingFlags.SetProperty,new object[]{border});
				}
				DynamicLink.Invoke(range,"tableBorder",System.Reflection.BindingFlags.SetProperty,new object[]{Object});
			}
		}

		public int ColorIndex 
		{
			set 
			{ 
				// -4138 is turned into 1 before the lookup in Colors.Item.
				if(value==-4138)
					value=1;
				if(border==null)
				{
					for(int i=(int)Consts.BorderType.EdgeLeft;i<=(int)Consts.BorderType.InsideHorizontal;i++)
						this[i].ColorIndex=value;
				}
				else
				{
					DynamicLink.Invoke(border,"color",System.Reflection.BindingFlags.SetProperty,new object[]{Colors.Item(value)});
					DynamicLink.Invoke(Object,lineType,System.Reflection.BindingFlags.SetProperty,new object[]{border});
				}
				DynamicLink.Invoke(range,"tableBorder",System.Reflection.BindingFlags.SetProperty,new object[]{Object});
			}
		}
	}
}
