// The part of Axis that its other files call and do not hold.
using System;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	public abstract partial class Axis
	{
		/// <summary>The pane of the axis, as most of the chart's code asks for it.</summary>
		internal Pane Pane
		{
			get { return GetPane(); }
		}

		/// <summary>The colour of the axis' labels; an unset one is the chart's axis-text colour.</summary>
		public new System.Drawing.Color TextColor
		{
			get
			{
				System.Drawing.Color color = base.TextColor;
				IAmbientDisplay display = Ambient as IAmbientDisplay;
				if (color.IsEmpty && display != null)
					color = display.GetElementColor(ElementColor.AxisText);
				return color;
			}
			set { base.TextColor = value; }
		}

		object IUIObject.GetValue(UIValue which)
		{
			return null;
		}
	}
}
