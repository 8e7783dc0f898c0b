// The margins of the plot area inside the chart, and the print margins the printer persists.
using System;
using System.ComponentModel;
using System.Drawing;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	/// <summary>
	/// The margins around the plot area, in pixels. A margin of -1 is computed from the axes and
	/// titles; Auto is true while all four are computed.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class Margins : IRequiresAmbient, IPersistable
	{
		private IAmbient ambient;
		private int left = -1, top = -1, right = -1, bottom = -1;

		public Margins()
		{
		}

		internal Margins(IAmbient ambient)
		{
			this.ambient = ambient;
		}

		void IRequiresAmbient.SetAmbient(IAmbient ambient)
		{
			this.ambient = ambient;
		}

		private void Changed()
		{
			if (ambient != null)
				ambient.InvalidateComponents(RepaintFlags.Layout | RepaintFlags.Paint);
		}

		[DefaultValue(-1)] public int Left { get { return left; } set { left = value; Changed(); } }
		[DefaultValue(-1)] public int Top { get { return top; } set { top = value; Changed(); } }
		[DefaultValue(-1)] public int Right { get { return right; } set { right = value; Changed(); } }
		[DefaultValue(-1)] public int Bottom { get { return bottom; } set { bottom = value; Changed(); } }

		/// <summary>True while every margin is computed by the chart.</summary>
		[Browsable(false)]
		public bool Auto
		{
			get { return left < 0 && top < 0 && right < 0 && bottom < 0; }
		}

		public void Reset()
		{
			left = top = right = bottom = -1;
			Changed();
		}

		void IPersistable.Serialize(bool saving, IPersistBase persist)
		{
			persist.Serialize("Left", ref left, -1);
			persist.Serialize("Top", ref top, -1);
			persist.Serialize("Right", ref right, -1);
			persist.Serialize("Bottom", ref bottom, -1);
		}
	}

	/// <summary>Print margins that the chart can persist.</summary>
	public sealed class MyMargins : System.Drawing.Printing.Margins, IPersistable
	{
		public MyMargins()
		{
		}

		public MyMargins(int left, int right, int top, int bottom) : base(left, right, top, bottom)
		{
		}

		public MyMargins(System.Drawing.Printing.Margins margins)
			: base(margins.Left, margins.Right, margins.Top, margins.Bottom)
		{
		}

		void IPersistable.Serialize(bool saving, IPersistBase persist)
		{
			int l = Left, r = Right, t = Top, b = Bottom;
			persist.Serialize("Left", ref l, 50);
			persist.Serialize("Right", ref r, 50);
			persist.Serialize("Top", ref t, 50);
			persist.Serialize("Bottom", ref b, 50);
			if (!saving)
			{
				Left = l;
				Right = r;
				Top = t;
				Bottom = b;
			}
		}
	}
}
