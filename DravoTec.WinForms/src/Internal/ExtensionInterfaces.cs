// What a chart extension can take part in: painting, mouse, keyboard and data; and the names of those calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DravoTec.WinForms.Internal
{
	/// <summary>An extension that paints with the chart. Each call returns true to stop other extensions.</summary>
	public interface IPaintX
	{
		bool PaintBackground(IGraphicsEx gr, Rectangle rect, bool container, int objectIndex, int axisIndex);
		bool PaintBefore(IGraphicsEx gr, Rectangle rect, bool container, int objectIndex, int axisIndex);
		bool PaintAfter(IGraphicsEx gr, Rectangle rect, bool container, int objectIndex, int axisIndex);
		bool PaintRecalc(IGraphicsEx gr, Rectangle rect, bool container);
	}

	/// <summary>An extension that takes the chart's mouse; true means the event was used.</summary>
	public interface IMouseX
	{
		bool MouseDown(MouseEventArgs e);
		bool MouseMove(MouseEventArgs e);
		bool MouseUp(MouseEventArgs e);
	}

	/// <summary>An extension that takes the chart's keyboard and focus; true means the event was used.</summary>
	public interface IKeyboardX
	{
		bool KeyDown(KeyEventArgs e);
		bool KeyUp(KeyEventArgs e);
		bool SetFocus(bool obtainFocus);
	}

	/// <summary>An extension that takes part in the chart's data.</summary>
	public interface IDataX
	{
	}

	/// <summary>The paint calls, named as the IPaintX methods that InvokeOnExtensions looks up.</summary>
	public enum IPaintXMethod
	{
		PaintBackground,
		PaintBefore,
		PaintAfter,
		PaintRecalc,
	}

	/// <summary>The mouse calls, named as the IMouseX methods.</summary>
	public enum IMouseXMethod
	{
		MouseDown,
		MouseMove,
		MouseUp,
	}

	/// <summary>The keyboard calls, named as the IKeyboardX methods.</summary>
	public enum IKeyboardXMethod
	{
		KeyDown,
		KeyUp,
		SetFocus,
	}
}
