// The part of Axis that its other files call and do not hold.
using System;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	public abstract partial class Axis
	{
		object IUIObject.GetValue(UIValue which)
		{
			return null;
		}
	}
}
