// The part of Axis that its other files call and do not hold.
using System;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	public abstract partial class Axis
	{
		/// <summary>The pane whose Y axes hold this axis; null for X axes.</summary>
		internal Pane Pane
		{
			get
			{
				Chart chart = Ambient as Chart;
				if (chart == null)
					return null;
				foreach (Pane pane in chart.Panes)
				{
					if (pane.Axes.Contains(this))
						return pane;
				}
				return null;
			}
		}

		object IUIObject.GetValue(UIValue which)
		{
			return null;
		}
	}
}
