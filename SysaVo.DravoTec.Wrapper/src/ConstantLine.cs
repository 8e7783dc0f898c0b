/*
 * Wraps a library CustomGridLine as a Line and keeps the chart it belongs to, because the owning
 * axis is found only by finding the line in an axis's CustomGridLines list. The axis index is
 * found by scanning every axis of the chart for the same object. Moving to another axis removes
 * the line from the old list and adds it to the new one. Flags packs the ShowLine, ShowText and
 * OutsideText booleans into ConstantFlag bits.
 */
using System;
using System.Drawing;
using SysaVo.DravoTec.Wrapper.Base;
using SysaVo.DravoTec.Wrapper.Attributes;
using SysaVo.DravoTec.Wrapper.Internal;

namespace SysaVo.DravoTec.Wrapper
{
	/// <summary>
	/// Summary description for ConstantLine.
	/// </summary>
	public class ConstantLine: Line, IWrapperObject<global::DravoTec.WinForms.CustomGridLine>
	{
		#region Private members

		private global::DravoTec.WinForms.CustomGridLine m_line;
		/// <summary>
		/// Used only to enumerate axes; every lookup builds a new AxisCollection over this chart.
		/// </summary>
		private global::DravoTec.WinForms.Chart m_chart;
		#endregion

		
		#region Ctor
		public ConstantLine(global::DravoTec.WinForms.CustomGridLine line, global::DravoTec.WinForms.Chart chart): base(line)
		{
			m_line = line;
			m_chart = chart;
		}
		/// <summary>
		/// The new line is not placed in any axis list, so RelatedAxisIndex is -1 until Axis is
		/// set.
		/// </summary>
		public ConstantLine(global::DravoTec.WinForms.Chart chart): this(new global::DravoTec.WinForms.CustomGridLine(), chart)
		{}

		#endregion
		#region IWrapperObject Members
		/// <summary></summary>
		public new global::DravoTec.WinForms.CustomGridLine DravoTec7Object
		{
			// Hides the base property to return the same object typed as CustomGridLine.
			get { return m_line; }
		}

		#endregion

		#region Private internals
		private int RelatedAxisIndex
		{
			// Returns the enumeration position of the first axis whose list holds this line, or -1
			// if none does; with axes X then Y and the line in Y's list, the result is 1.
			get 
			{
				int nIndex = 0;
				foreach(Axis a in new AxisCollection(m_chart))
				{
					foreach(global::DravoTec.WinForms.CustomGridLine line in a.DravoTec7Object.CustomGridLines)
					{
						// The first match ends the search, so a line held by two axes reports the
						// lower index.
						if(DravoTec7Object == line)
						{
							return nIndex;
						}
					}
					nIndex++;
				}
				return -1;
			}
			set 
			{
				// The line is removed from its current axis, if it has one, before being added to
				// the new one.
				int nCurrent = RelatedAxisIndex;
				if(nCurrent >= 0)
				{
					GetAxis(nCurrent).DravoTec7Object.CustomGridLines.Remove(DravoTec7Object);
				}
				// Setting the current axis again removes the line and re-adds it, which moves it
				// to the end of that axis's list.
				GetAxis(value).DravoTec7Object.CustomGridLines.Add(DravoTec7Object);
			}
		}

		/// <summary>
		/// Builds a new AxisCollection on each call.
		/// </summary>
		private Axis GetAxis(int index)
		{
			return new AxisCollection(m_chart)[index];
		}
		#endregion

		#region Properties
		/// <summary></summary>
		public StringAlignment Alignment
		{
			get { return m_line.Alignment; }
			set { m_line.Alignment = value; }
		}
		/// <summary></summary>
		public AxisItem Axis
		{
			// The axis index is cast directly to AxisItem and back, so an unattached line reads as
			// (AxisItem)(-1).
			get { return (AxisItem)RelatedAxisIndex;}
			set { RelatedAxisIndex = (int)value; }
		}
		/// <summary></summary>
		public ConstantFlag Flags
		{
			get
			{
				// Starts from Default and forces each of the three bits from the line; HideLine
				// and HideText are set when ShowLine or ShowText is false. With ShowLine true,
				// ShowText false and OutsideText true, the result is Default without HideLine,
				// with HideText and with OutsideText.
				ConstantFlag flags = ConstantFlag.Default;
				flags = m_line.ShowLine ? flags & ~ConstantFlag.HideLine : flags | ConstantFlag.HideLine;
				flags = m_line.ShowText ? flags & ~ConstantFlag.HideText : flags | ConstantFlag.HideText;
				flags = m_line.OutsideText ? flags | ConstantFlag.OutsideText : flags & ~ConstantFlag.OutsideText;

				return flags;
			}
			set
			{
				// Only the three bits are read; any other bits in the value are not stored.
				m_line.ShowLine = ((value & ConstantFlag.HideLine) == ConstantFlag.HideLine) ? false : true;
				m_line.ShowText = ((value & ConstantFlag.HideText) == ConstantFlag.HideText) ? false : true;
				m_line.OutsideText = ((value & ConstantFlag.OutsideText) == ConstantFlag.OutsideText) ? true : false;
			}
		}
		/// <summary></summary>
		public StringAlignment LineAlignment
		{
			get { return m_line.LineAlignment; }
			set { m_line.LineAlignment = value; }
		}
		/// <summary></summary>
		public Link Link
		{
			// Each read returns a new wrapper over the line's Link.
			get { return new Link(m_line.Link); }
		}
		/// <summary></summary>
		public bool OutsideText
		{
			// OutsideText, ShowLine and ShowText write the same properties that Flags sets.
			get { return m_line.OutsideText; }
			set { m_line.OutsideText = value;}
		}
		/// <summary></summary>
		public bool ShowLine
		{
			get { return m_line.ShowLine; }
			set { m_line.ShowLine = value; }
		}
		/// <summary></summary>
		public bool ShowText
		{
			get { return m_line.ShowText; }
			set { m_line.ShowText = value; }
		}
		/// <summary></summary>
		public string Text
		{
			get { return m_line.Text; }
			set { m_line.Text = value; }
		}
		/// <summary></summary>
		public System.Drawing.Color TextColor
		{
			get { return m_line.TextColor; }
			set { m_line.TextColor = value;}
		}
		/// <summary></summary>
		public double Value
		{
			get { return m_line.Value; }
			set { m_line.Value = value;}
		}
		#endregion
	
	}
}
