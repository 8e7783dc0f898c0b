namespace DravoTec.WinForms.Annotation
{
	using DravoTec.WinForms.Internal;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.Resources;

	/// <summary>
	/// An abstract class to provide base functionality for annotation objects.
	/// </summary>
	public abstract partial class AnnotationObject : MarshalByRefObject, IPersistable, IDisposable, IUIObject
	{
		protected const int DefaultFlagValue = 3;

		/// <summary>
		/// ObjectRect is the working rectangle and may have negative width or height after a flip
		/// or a drag; CommittedRect is the last committed copy; LayoutBounds is ObjectRect
		/// normalized to positive size.
		/// </summary>
		internal Rectangle ObjectRect, LayoutBounds, CommittedRect;
		/// <summary>
		/// Set by ApplyDrag to the rectangle it started from, so that ResetBounds can restore it.
		/// </summary>
		internal Rectangle SavedBounds;
		internal bool Highlighted = false;

		internal bool IsVisible = true;
		/// <summary>
		/// Holds plot-area fractions: two values (x, y) in Point mode and four (left, top, right,
		/// bottom) in Elastic mode; null when detached.
		/// </summary>
		internal double[] AttachValues = null;
		internal Annotations Collection;
		internal IContainerX HostContainer;
		internal object UserData;
		internal Link LinkInfo;
		/// <summary>
		/// Level1 allows moving and Level2 allows modifying; both are on by default.
		/// </summary>
		internal Direction Options = Direction.Level1 | Direction.Level2;
		internal Color FillColor = Color.Transparent;
		internal Line BorderLine;
		/// <summary>
		/// A value of -1 means a solid fill; any other value is cast to a HatchStyle.
		/// </summary>
		internal int PatternIndex = -1;
		internal bool PaintFirst = false;
		internal bool PlotAreaFlag = false;
		internal AnchorStyles AnchorFlags = AnchorStyles.Left | AnchorStyles.Top;
		/// <summary>
		/// FillBrush and BorderPen exist only while a paint or hit-test pass runs, and are disposed
		/// and set to null afterwards.
		/// </summary>
		internal Brush FillBrush;
		internal AttachMode AttachState;
		internal StringAlignment HorizontalAlignment, VerticalAlignment;

		internal Pen BorderPen;

		private IUIObject externalUIObject;
		private string caption;

		/// <summary>
		/// Paints the annotation object.
		/// </summary>
		/// <param name="gx">A graphics object for drawing.</param>
		/// <param name="hitTest">True when painting for hit testing.</param>
		/// <param name="r">The bounds to paint in.</param>
		protected abstract void IntPaint(IGraphicsEx gx, bool hitTest, Rectangle r);

		/// <summary>
		/// Initializes a new instance of AnnotationObject class.
		/// </summary>
		protected AnnotationObject()
		{
			// The border color is set to black after construction, so a new object always shows an
			// outline.
			BorderLine = new Line(ElementColor.Border);
			BorderLine.Color = Color.Black;
			AttachState = AttachMode.None;
			HorizontalAlignment = StringAlignment.Center;
			VerticalAlignment = StringAlignment.Center;
		}
		/// <summary>
		/// Initializes a new instance of AnnotationObject class bounded by the specified rectangle.
		/// </summary>
		/// <param name="rc">A Rectangle structure that represents the dimensions of the new annotation object.</param>
		protected AnnotationObject(Rectangle rc) : this()
		{
			ObjectRect = rc;
			RefreshBounds();
		}

		/// <summary>
		/// Gets or sets a reference to the border object used to draw the annotation object.
		/// </summary>
		public virtual Line Border
		{
			get { return BorderLine; }
			set { BorderLine = value; }

		}
		/// <summary>
		/// Gets or sets a Color used to fill the background of the annotation object client area.
		/// </summary>
		public virtual Color Color
		{
			get { return FillColor; }
			set { FillColor = value; }
		}
		/// <summary>
		/// Gets or sets the x-coordinate of annotation object's upper-left corner in diagram coordinates  listed in pixels.
		/// </summary>
		public int Left
		{
			get {return LayoutBounds.Left; }
			// Moves by the difference from the committed rectangle, so the width stays the same;
			// reAttach is false, so the attach fractions are not recomputed.
			set { MoveBounds(value - LayoutBounds.Left, 0, true, false); }
		}
		/// <summary>
		/// Gets or sets the y-coordinate of annotation object's upper-left corner in diagram coordinates  listed in pixels.
		/// </summary>
		public int Top
		{
			get {return LayoutBounds.Top; }
			set { MoveBounds(0, value - LayoutBounds.Top, true, false); }
		}
		/// <summary>
		/// Gets or sets the width of the annotation object diagram coordinates listed in pixels.
		/// </summary>
		public int Width
		{
			get { return LayoutBounds.Width; }
			// Grows or shrinks the right edge only; the left edge stays fixed.
			set { ResizeBounds(value - LayoutBounds.Width, 0, true, HitFlag.SizeRight, false); }
		}
		/// <summary>
		/// Gets or sets the height of annotation object diagram coordinates listed in pixels.
		/// </summary>
		public int Height
		{
			get { return LayoutBounds.Height; }
			// Grows or shrinks the bottom edge only; the top edge stays fixed.
			set { ResizeBounds(0, value - LayoutBounds.Height, true, HitFlag.SizeDown, false); }
		}

		/// <summary>
		/// Gets or sets the data associated with the annotation object.
		/// </summary>
		public object Tag
		{
			get { return UserData; }
			set { UserData = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this annotation object can be moved by user.
		/// </summary>
		public bool AllowMove
		{
			get { return (Options & Direction.Level1) == Direction.Level1; }
			set { Options = AnnotationHelper.SetFlag(Options, Direction.Level1, value); }
		}
		/// <summary>
		/// Gets or sets a value indicating whether this annotation object can be modified by user.
		/// </summary>
		public bool AllowModify
		{
			get { return (Options & Direction.Level2) == Direction.Level2; }
			set { Options = AnnotationHelper.SetFlag(Options, Direction.Level2, value); }
		}
		/// <summary>
		/// Gets or sets the pattern-hatch style of this annotation object's client area.
		/// </summary>
		public virtual HatchStyle Pattern
		{
			// When no pattern is set this returns (HatchStyle)(-1), not a defined hatch style.
			get { return (HatchStyle)PatternIndex; }
			set { PatternIndex = (int)value; }
		}
		/// <summary>
		/// Gets or sets a value indicating whether this annotation object should be visible.
		/// </summary>
		public virtual bool Visible
		{
			get { return IsVisible; }
			set { IsVisible = value; }
		}
		/// <summary>
		/// Rotates the annotation object 90 degrees clockwise or counterclockwise around the center of its ObjectBounds.
		/// </summary>
		/// <param name="clockWise">Direction of rotation, true clockwise, false counter-clockwise.</param>
		public void Rotate(bool clockWise)
		{
			// An empty point makes RotateBounds use the center of ObjectBounds as the pivot.
			RotateBounds(clockWise, new Point(0, 0));
		}
		/// <summary>
		/// Flips the annotation object around x-axis or y-axis.
		/// </summary>
		/// <param name="horizontal">True for flipping around x-axis, false for y-axis.</param>
		public void Flip(bool horizontal)
		{
			// A size of -1 flips in place by swapping opposite edges, with no mirroring across a
			// size.
			FlipBounds(horizontal, -1);
		}
		/// <summary>
		/// Allows to add a hyperlink to an annotation object which will be executed when user clicks on the object.
		/// </summary>
		public virtual Link Link
		{
			get
			{
				// Created on first access, so reading this property is enough to give the object a
				// link.
				if (LinkInfo == null)
				{
					LinkInfo = new Link();
					LinkInfo.Init(this, HostContainer as ILinkHost);
				}
				return LinkInfo;
			}
		}
		/// <summary>
		/// Gets or sets whether the annotation object is restricted to the plot area.
		/// </summary>
		public bool PlotAreaOnly
		{
			get { return PlotAreaFlag; }
			set { PlotAreaFlag = value; }
		}
		/// <summary>
		/// Gets or sets a value indicating how the annotation object is to be positioned relative to the edges of the diagram.
		/// </summary>
		public AnchorStyles Anchor
		{
			get { return AnchorFlags; }
			set
			{
				AnchorFlags = value;
				// Any change to the anchor drops a plot-area attachment.
				Detach();
			}
		}
		/// <summary>
		/// Gets or sets the object being currently visualized, if this property is set to null; the annotation object
		/// is visualized itself.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public virtual IUIObject ExternalUIObject
		{
			get { return externalUIObject; }
			set { externalUIObject = value; }
		}
	}
}
