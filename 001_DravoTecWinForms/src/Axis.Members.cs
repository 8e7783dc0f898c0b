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

		object IUIObject.GetValue(UIValue which)
		{
			return null;
		}
	}
}
