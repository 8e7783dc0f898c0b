// Borders and backgrounds of the chart, its panes and bars: plain, solid, gradient and the framed borders.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.Adornments
{
	/// <summary>An adornment drawn as the border of the chart or of a bar.</summary>
	public interface IBorderAdornment : IAdornment
	{
	}

	/// <summary>An adornment drawn as the background of the chart or of a bar.</summary>
	public interface IBackgroundAdornment : IAdornment
	{
	}

	/// <summary>How a simple border is drawn.</summary>
	public enum SimpleBorderType
	{
		None = 0,
		Color = 1,
		Raised = 2,
		Sunken = 3,
		Etched = 4,
		Bump = 5,
	}

	/// <summary>How a gradient runs.</summary>
	public enum GradientType
	{
		Horizontal = 0,
		Vertical = 1,
		ForwardDiagonal = 2,
		BackwardDiagonal = 3,
	}

	/// <summary>The framed border styles; each draws a frame of its own width.</summary>
	/// <summary>How an image background fills its area.</summary>
	public enum ImageMode
	{
		Stretch = 0,
		Clipped = 1,
		Tile = 2,
		Center = 3,
		Watermark = 4
	}

	public enum ImageBorderType
	{
		None = 0,
		Rounded = 1,
		Embed = 18,
	}

	/// <summary>What every adornment shares: its host, colour and the room it takes.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class AdornmentBase : IAdornment
	{
		private IAdornmentHost host;
		private Color color;

		protected AdornmentBase(Color color)
		{
			this.color = color;
		}

		/// <summary>The width of the frame this adornment draws, 0 for backgrounds.</summary>
		protected virtual int Width
		{
			get { return 0; }
		}

		protected void Changed()
		{
			if (host != null)
				host.OnAdornmentDirty(Width != 0, false);
		}

		public IAdornmentHost Host
		{
			get { return host; }
			set { host = value; }
		}

		public Color Color
		{
			get { return color; }
			set { color = value; Changed(); }
		}

		public virtual bool ShouldSerializeColor()
		{
			return !color.IsEmpty;
		}

		AdornmentFlags IAdornment.Flags
		{
			get { return AdornmentFlags.Builtin; }
		}

		/// <summary>Takes the frame's width from the rectangle of the item.</summary>
		public virtual void RecalcLayout(AdornmentItem item, ref Rectangle rcItem, ref Rectangle rcText, int percent)
		{
			int w = Width;
			if (w == 0)
				return;
			rcItem.Inflate(-w, -w);
			rcText = rcItem;
		}

		void IAdornment.GetInternalOffset(IAdornment slave, DockArea da, out int x, out int y)
		{
			x = y = Width;
		}

		public void Draw(Graphics g, Rectangle r, Color c)
		{
			using (GraphicsEx gx = new GraphicsEx(g, false))
				Paint(gx, r, c.IsEmpty ? color : c);
		}

		AdornmentFlags IAdornment.Draw(AdornmentItem item, IGraphicsEx gx, ref Rectangle rc, ref AdornmentInfo ai, ref PaintInfo pi)
		{
			Paint(gx, rc, color.IsEmpty ? ai.clrBack : color);
			return AdornmentFlags.Builtin;
		}

		/// <summary>Draws the adornment in r.</summary>
		protected abstract void Paint(IGraphicsEx gx, Rectangle r, Color color);

		public virtual void Dispose()
		{
		}
	}

	/// <summary>A border of one colour or a 3D edge.</summary>
	public class SimpleBorder : AdornmentBase, IBorderAdornment
	{
		private SimpleBorderType type;
		private bool internalOpposite;

		public SimpleBorder() : this(SimpleBorderType.Color, SystemColors.ControlDark)
		{
		}

		public SimpleBorder(SimpleBorderType type) : this(type, SystemColors.ControlDark)
		{
		}

		/// <summary>A raised or sunken edge gets a second edge of the opposite kind inside it.</summary>
		public bool InternalOpposite
		{
			get { return internalOpposite; }
			set { internalOpposite = value; Changed(); }
		}

		public SimpleBorder(SimpleBorderType type, Color color) : base(color)
		{
			this.type = type;
		}

		public SimpleBorderType Type
		{
			get { return type; }
			set { type = value; Changed(); }
		}

		protected override int Width
		{
			get { return type == SimpleBorderType.None ? 0 : type == SimpleBorderType.Color ? 1 : 2; }
		}

		protected override void Paint(IGraphicsEx gx, Rectangle r, Color color)
		{
			if (type == SimpleBorderType.None)
				return;
			Rectangle edge = new Rectangle(r.X, r.Y, r.Width - 1, r.Height - 1);
			if (type == SimpleBorderType.Color)
			{
				using (Pen pen = new Pen(color))
					gx.DrawRectangle(pen, edge);
				return;
			}
			BorderCoreType coreType = type == SimpleBorderType.Raised ? BorderCoreType.Raised : type == SimpleBorderType.Sunken ? BorderCoreType.Sunken : BorderCoreType.Outline;
			SimpleBorderCore.DrawEdge(gx, ref edge, coreType, BorderCoreFlag.Left | BorderCoreFlag.Top | BorderCoreFlag.Right | BorderCoreFlag.Bottom, color, internalOpposite);
		}
	}

	/// <summary>A background of one colour.</summary>
	public class SolidBackground : AdornmentBase, IBackgroundAdornment
	{
		public SolidBackground() : this(Color.Empty)
		{
		}

		public SolidBackground(Color color) : base(color)
		{
		}

		protected override void Paint(IGraphicsEx gx, Rectangle r, Color color)
		{
			using (SolidBrush brush = new SolidBrush(color))
				gx.FillRectangle(brush, r);
		}
	}

	/// <summary>A background that blends from ColorFrom to ColorTo.</summary>
	public class GradientBackground : AdornmentBase, IBackgroundAdornment
	{
		private GradientType type;
		private Color colorFrom = Color.Empty;
		private Color colorTo = Color.Empty;
		private float angle;
		private readonly ColorCollection colors = new ColorCollection();
		private readonly FloatCollection factor = new FloatCollection();
		private readonly FloatCollection position = new FloatCollection();

		public GradientBackground() : this(GradientType.Vertical)
		{
		}

		public GradientBackground(GradientType type) : base(Color.Empty)
		{
			this.type = type;
		}

		public GradientType Type
		{
			get { return type; }
			set { type = value; Changed(); }
		}

		public Color ColorFrom
		{
			get { return colorFrom; }
			set { colorFrom = value; Changed(); }
		}

		public Color ColorTo
		{
			get { return colorTo; }
			set { colorTo = value; Changed(); }
		}

		/// <summary>The direction of the blend in degrees; 0 takes the direction of Type.</summary>
		public float Angle
		{
			get { return angle; }
			set { angle = value; Changed(); }
		}

		/// <summary>With two colours or more, the blend runs through them (at Position, or evenly).</summary>
		public ColorCollection Colors
		{
			get { return colors; }
		}

		/// <summary>With Position, the share of ColorTo at each position of a two-colour blend.</summary>
		public FloatCollection Factor
		{
			get { return factor; }
		}

		public FloatCollection Position
		{
			get { return position; }
		}

		public bool ShouldSerializeColorFrom() { return !colorFrom.IsEmpty; }
		public bool ShouldSerializeColorTo() { return !colorTo.IsEmpty; }

		/// <summary>Colours of a blend with several stops.</summary>
		public sealed class ColorCollection : List<Color>
		{
		}

		/// <summary>Positions (0 to 1) of the stops of a blend.</summary>
		public sealed class FloatCollection : List<float>
		{
		}

		protected override void Paint(IGraphicsEx gx, Rectangle r, Color color)
		{
			if (r.Width <= 0 || r.Height <= 0)
				return;
			Color from = colorFrom.IsEmpty ? Color.White : colorFrom;
			Color to = colorTo.IsEmpty ? color : colorTo;
			LinearGradientMode mode = type == GradientType.Horizontal ? LinearGradientMode.Horizontal
				: type == GradientType.Vertical ? LinearGradientMode.Vertical
				: type == GradientType.ForwardDiagonal ? LinearGradientMode.ForwardDiagonal : LinearGradientMode.BackwardDiagonal;
			using (LinearGradientBrush brush = angle != 0 ? new LinearGradientBrush(r, from, to, angle) : new LinearGradientBrush(r, from, to, mode))
			{
				if (colors.Count >= 2)
				{
					float[] stops = new float[colors.Count];
					for (int i = 0; i < stops.Length; i++)
						stops[i] = position.Count == stops.Length ? position[i] : (float)i / (stops.Length - 1);
					brush.InterpolationColors = new ColorBlend { Colors = colors.ToArray(), Positions = stops };
				}
				else if (factor.Count >= 2 && factor.Count == position.Count)
					brush.Blend = new Blend { Factors = factor.ToArray(), Positions = position.ToArray() };
				gx.FillRectangle(brush, r);
			}
		}
	}

	/// <summary>A background made of an image, stretched over the area.</summary>
	public class ImageBackground : AdornmentBase, IBackgroundAdornment
	{
		private Image image;
		private Color backColor = Color.Empty;
		private ImageMode mode;

		public ImageBackground() : base(Color.Empty)
		{
		}

		public ImageBackground(Image image) : base(Color.Empty)
		{
			this.image = image;
		}

		public ImageBackground(string path) : this(Image.FromFile(path))
		{
		}

		public Image Image
		{
			get { return image; }
			set { image = value; Changed(); }
		}

		/// <summary>The colour under the image; empty takes the area's own background colour.</summary>
		public Color BackColor
		{
			get { return backColor; }
			set { backColor = value; Changed(); }
		}

		public ImageMode Mode
		{
			get { return mode; }
			set { mode = value; Changed(); }
		}

		protected override void Paint(IGraphicsEx gx, Rectangle r, Color color)
		{
			if (!backColor.IsEmpty)
				color = backColor;
			if (!color.IsEmpty)
			{
				using (SolidBrush brush = new SolidBrush(color))
					gx.FillRectangle(brush, r);
			}
			if (image == null)
				return;
			switch (mode)
			{
				case ImageMode.Stretch:
					gx.DrawImage(image, r);
					break;
				case ImageMode.Tile:
					using (TextureBrush brush = new TextureBrush(image))
					{
						brush.TranslateTransform(r.Left, r.Top);
						gx.FillRectangle(brush, r);
					}
					break;
				case ImageMode.Clipped:
					Size clip = new Size(Math.Min(r.Width, image.Width), Math.Min(r.Height, image.Height));
					gx.DrawImage(image, new Rectangle(r.Location, clip), new Rectangle(Point.Empty, clip), GraphicsUnit.Pixel);
					break;
				default:
					// Center, and Watermark: the image in its own size in the middle of the area.
					gx.DrawImage(image, r.Left + (r.Width - image.Width) / 2, r.Top + (r.Height - image.Height) / 2, image.Width, image.Height);
					break;
			}
		}
	}

	/// <summary>A framed border: a rounded or embedded frame of several pixels.</summary>
	public class ImageBorder : AdornmentBase, IBorderAdornment
	{
		private ImageBorderType type;
		private Image image;

		public ImageBorder() : this(ImageBorderType.Embed)
		{
		}

		public ImageBorder(ImageBorderType type) : this(type, SystemColors.ControlDark)
		{
		}

		public ImageBorder(ImageBorderType type, Color color) : base(color)
		{
			this.type = type;
		}

		public ImageBorder(string fileName) : base(Color.Empty)
		{
			image = Image.FromFile(fileName);
		}

		public ImageBorderType Type
		{
			get { return type; }
			set { type = value; Changed(); }
		}

		protected override int Width
		{
			get { return type == ImageBorderType.None && image == null ? 0 : 4; }
		}

		protected override void Paint(IGraphicsEx gx, Rectangle r, Color color)
		{
			if (image != null)
			{
				gx.DrawImage(image, r);
				return;
			}
			if (type == ImageBorderType.None)
				return;
			Rectangle edge = new Rectangle(r.X, r.Y, r.Width - 1, r.Height - 1);
			SimpleBorderCore.DrawEdge(gx, ref edge, BorderCoreType.Raised, BorderCoreFlag.Left | BorderCoreFlag.Top | BorderCoreFlag.Right | BorderCoreFlag.Bottom, color);
			edge.Inflate(-3, -3);
			SimpleBorderCore.DrawEdge(gx, ref edge, BorderCoreType.Sunken, BorderCoreFlag.Left | BorderCoreFlag.Top | BorderCoreFlag.Right | BorderCoreFlag.Bottom, color);
		}
	}
}

namespace DravoTec.WinForms.Internal
{
	/// <summary>Draws the edges of a rectangle: an outline, or light and dark sides for a raised or sunken look.</summary>
	public static class SimpleBorderCore
	{
		public static void DrawEdge(IGraphicsEx gx, ref Rectangle r, BorderCoreType type, BorderCoreFlag sides, Color color)
		{
			DrawEdge(gx, ref r, type, sides, color, false);
		}

		/// <summary>Draws the edges; with inner, a second edge one pixel inside with the colours swapped.</summary>
		public static void DrawEdge(IGraphicsEx gx, ref Rectangle r, BorderCoreType type, BorderCoreFlag sides, Color color, bool inner)
		{
			Color light, dark;
			PersistenceHelper.GetEdgeColors(color, out light, out dark);
			Color topLeft = type == BorderCoreType.Sunken ? dark : type == BorderCoreType.Raised ? light : color;
			Color bottomRight = type == BorderCoreType.Sunken ? light : type == BorderCoreType.Raised ? dark : color;
			using (Pen first = new Pen(topLeft))
			using (Pen second = new Pen(bottomRight))
			{
				if ((sides & BorderCoreFlag.Left) != 0) gx.DrawLine(first, r.Left, r.Top, r.Left, r.Bottom);
				if ((sides & BorderCoreFlag.Top) != 0) gx.DrawLine(first, r.Left, r.Top, r.Right, r.Top);
				if ((sides & BorderCoreFlag.Right) != 0) gx.DrawLine(second, r.Right, r.Top, r.Right, r.Bottom);
				if ((sides & BorderCoreFlag.Bottom) != 0) gx.DrawLine(second, r.Left, r.Bottom, r.Right, r.Bottom);
			}
			if (inner && type != BorderCoreType.Outline)
			{
				Rectangle inside = Rectangle.Inflate(r, -1, -1);
				DrawEdge(gx, ref inside, type == BorderCoreType.Raised ? BorderCoreType.Sunken : BorderCoreType.Raised, sides, color, false);
			}
		}
	}

}
