/*
 * Models one stacked plot pane of a chart: a collection of Y axes, an optional title, a back color
 * that can fall back to the ambient host, and layout values (proportion, separation, pixel
 * offsets). During layout the host calls CalculateExtent to measure the title band and then
 * UpdateOffsets to place the pane inside the chart rectangle. GetInnerRectangle and
 * GetPaneRectangle then derive the plot area and the title band from those cached offsets.
 * LayoutAxes, PaintAxes, PaintBefore and PaintContent each do nothing for a hidden pane. Property
 * setters ask the ambient to repaint, and IPersistable.Serialize reads or writes the same fields
 * through one persist object.
 */
using DravoTec.WinForms.Internal;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Text;


namespace DravoTec.WinForms
{
	// CLASS ///////////////////////////////////////////////////
	#region Class Pane.
	[TypeConverter (typeof(DravoTec.WinForms.Internal.InstanceDescriptorConverter))]
	public class Pane : MarshalByRefObject, IRequiresAmbient, IRequiresIndex, IPersistable, IUIObject, IDisposable
	{
		// CONSTANTS ///////////////////////////////////////////
		private const int iSeparation = 15;
		/// <summary>
		/// Space added after a non-empty title when Separation is negative.
		/// </summary>
		private const int iLineAdj    = 4;
		/// <summary>
		/// Repaint flag set requested by setters that change layout (Proportion, Separation,
		/// Title).
		/// </summary>
		private const RepaintFlags LayoutRepaintFlags = (RepaintFlags) 48;
		/// <summary>
		/// Repaint flag set requested when Visible changes.
		/// </summary>
		private const RepaintFlags VisibleRepaintFlags = (RepaintFlags) 3149871;
		// MEMBERS /////////////////////////////////////////////
		private IAmbient m_ambient;
		private AmbientColor m_ambientBackColor;
		private Title m_title;
		/// <summary>
		/// Pixel offsets of this pane from the min and max edges of the chart rectangle; set by
		/// UpdateOffsets, zeroed by ResetOffsets, read by GetInnerRectangle, GetPaneRectangle and
		/// PaintAxes.
		/// </summary>
		private int m_iOffsetMin, m_iOffsetMax;
		/// <summary>
		/// Share value used by UpdateOffsets; defaults to 1.0.
		/// </summary>
		private double m_dblProportion;
		/// <summary>
		/// Negative means "use defaults" in CalculateExtent; 0 or more is an explicit gap in
		/// pixels.
		/// </summary>
		private int m_iSeparation;
		/// <summary>
		/// Title band height cached by the last CalculateExtent call, -1 before the first one;
		/// UpdateOffsets and GetPaneRectangle depend on it.
		/// </summary>
		private int m_iTitleHeight;
		private AxisYCollection axesY;
		private IAdornment m_oBkndAdornment;
		/// <summary>
		/// Position of the pane; the internal constructor starts it at -1, while Serialize uses 0
		/// as its default.
		/// </summary>
		private int index;
		private bool visible;

		// CONSTRUCTION/DESTRUCTION ////////////////////////////
		#region CONSTRUCTION/DESTRUCTION
		/// <template>
		///@overload Pane()
		/// Default constructor.
		/// </template>
		public Pane ()
			: this (null)
		{
		}
		/// <template>
		///@overload Pane(index)
		/// Initializes the object setting the index.
		/// </template>
		public Pane (int index)
			: this (null)
		{
			// Runs after the chained constructor, replacing its -1.
			this.index = index;
		}
		
		/// <summary>
		/// The axis collection is created with this pane as its owner, so it exists even when
		/// ambient is null.
		/// </summary>
		internal Pane (IAmbient ambient)
		{
			m_ambient = ambient;
			//
			index = -1;
			m_iSeparation = -1;
			m_dblProportion = 1.0;
			m_iTitleHeight = -1;
			axesY = new AxisYCollection (ambient, this);
			m_ambientBackColor = new AmbientColor (ElementColor.Pane);
			visible = true;
		}

		/// <summary>
		/// Propagates the new host to the axes and the title, and forces the title's default
		/// alignment to Near, the same value the lazy Title getter sets.
		/// </summary>
		void IRequiresAmbient.SetAmbient (IAmbient ambient)
		{
			m_ambient = ambient;
			AmbientUtils.SetAmbient (this.axesY, ambient);
			AmbientUtils.SetAmbient (m_title, ambient);
			if (null != m_title)
				m_title.AlignmentDefault = StringAlignment.Near;
		}

		void IRequiresIndex.SetIndex (int index)
		{
			this.index = index;
		}

		/// <summary>
		/// One method serves both directions: value fields are passed by ref, and object fields are
		/// reassigned from the returned object. Colors and the background adornment are handled
		/// only when the ColorsAndStyles bit is set, and the title only when the Titles bit is set.
		/// Axes and Visible are always handled.
		/// </summary>
		void IPersistable.Serialize (bool onlyData, IPersistBase persist)
		{
			FileContents flags = (FileContents) persist.FileContents;
			persist.Serialize ("Index", ref index, 0);
			persist.Serialize ("Proportion", ref m_dblProportion, 1.0);
			persist.Serialize ("Separation", ref m_iSeparation, -1);
			if ((flags & FileContents.ColorsAndStyles) != 0)
			{
				this.m_ambientBackColor.Serialize("BackColor", persist);
				m_oBkndAdornment = (DravoTec.WinForms.Internal.IAdornment) persist.Serialize
							("InsideBackground", m_oBkndAdornment, null, ObjFlags.ReuseIfPossible);
			}
			// ReuseIfPossible lets the persist object fill the existing collection instead of
			// replacing it; the returned object is stored either way.
			this.axesY = (AxisYCollection)persist.Serialize ("Axes", this.axesY, "AxisYCollection",
				ObjFlags.ReuseIfPossible | ObjFlags.SerializeProperties);
			if ((flags & FileContents.Titles) != 0)
			{
				m_title = (Title)persist.Serialize("Title", m_title, "Title");
			}
			persist.Serialize("Visible", ref visible, true);
		}

		/// <summary>
		/// The title is disposed only when it was created; the axis collection always exists.
		/// </summary>
		void IDisposable.Dispose()
		{
			((IDisposable) this.axesY).Dispose();
			if (null != m_title)
				((IDisposable) this.m_title).Dispose();
		}

		/// <summary>
		/// Without flags, only RepaintPanes is requested; with no ambient, nothing happens.
		/// </summary>
		private void Repaint ()
		{
			if (null != m_ambient)
				m_ambient.Repaint (RepaintFlags.RepaintPanes);
		}

		private void Repaint (RepaintFlags flags)
		{
			if (null != m_ambient)
				m_ambient.Repaint (flags);
		}
		#endregion
		// PROPERTIES //////////////////////////////////////////
		#region PROPERTIES
		[NotifyParentProperty (true)]
		[DefaultValue (true)]
		[EldevexDescription ("Pane.Visible")]
		public bool Visible
		{
			get	{ return visible; }
			set
			{
				// Repaints on every set, even when the value is unchanged.
				visible = value;
				Repaint (VisibleRepaintFlags);
			}
		}

		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		[Browsable (false)]
		public AxisYCollection Axes
		{
			get	{ return this.axesY; }
		}

		[DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
		[EldevexDescription ("Pane.AxisY")]
		public AxisY AxisY
		{
			// Returns the first axis of the collection, so it relies on the collection holding at
			// least one axis.
			get	{ return this.axesY[0]; }
		}

		[EldevexDescription ("Pane.Proportion")]
		[NotifyParentProperty (true)]
		[DefaultValue (1.0)]
		public double Proportion
		{
			get	{ return m_dblProportion; }
			set
			{
				m_dblProportion = value;
				Repaint (LayoutRepaintFlags);
			}
		}

		[DefaultValue (-1)]
		[EldevexDescription ("Pane.Separation")]
		[NotifyParentProperty (true)]
		public int Separation
		{
			get	{ return m_iSeparation; }
			set
			{
				m_iSeparation = value;
				Repaint (LayoutRepaintFlags);
			}
		}

		[TypeConverter (typeof(ExpandableObjectConverter))]
		[EldevexDescription ("Pane.Title")]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
		[NotifyParentProperty (true)]
		public Title Title
		{
			get
			{
				// Reading Title creates the title on first access. That makes ShouldSerializeTitle
				// true and lets CalculateExtent reserve space for it.
				if (null == m_title)
				{
					m_title = new Title ();
					m_title.AlignmentDefault = StringAlignment.Near;
					m_title.Alignment = StringAlignment.Near;
					AmbientUtils.SetAmbient (m_title, m_ambient);
				}
				return m_title;
			}
			set
			{
				// An assigned title is stored as given; no ambient or alignment is applied to it
				// here.
				m_title = value;
				Repaint (LayoutRepaintFlags);
			}
		}

		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		[Browsable (false)]
		public IAdornment Background
		{
			get	{ return m_oBkndAdornment; }
			set
			{
				m_oBkndAdornment = value;
				if (null != m_oBkndAdornment)
					m_oBkndAdornment.Host = Ambient as IAdornmentHost;
				Repaint ();
			}
		}

		[EldevexDescription ("Pane.BackColor")]
		public Color BackColor
		{
			// Resolves the pane's own color or the ambient's Pane element color through
			// AmbientColor.
			get	{ return m_ambientBackColor.Get (m_ambient); }
			set
			{
				m_ambientBackColor.Set (value);
				Repaint ();
			}
		}

		[Browsable (false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public Rectangle BoundingRectangle
		{
			get
			{
				// Refreshes the host's scale info before deriving the rectangle, so the result
				// reflects the current layout; a hidden pane yields Rectangle.Empty.
				m_ambient.UpdateScaleInfo (null, false, Rectangle.Empty);
				return this.GetInnerRectangle (m_ambient.ScaleInfo);
			}
		}

		[EditorBrowsable (EditorBrowsableState.Never)]
		public bool ShouldSerializeBackColor ()
		{
			// Designer serialization of BackColor happens only when the color is not taken from
			// the ambient.
			return ! m_ambientBackColor.IsFromAmbient;
		}

		[EditorBrowsable (EditorBrowsableState.Never)]
		public void ResetBackColor ()
		{
			// Stores Color.Empty as the pane's own color.
			m_ambientBackColor.Set (Color.Empty);
		}

		[EditorBrowsable (EditorBrowsableState.Never)]
		public bool ShouldSerializeTitle ()
		{
			return null != m_title;
		}

		[EditorBrowsable (EditorBrowsableState.Never)]
		public bool ShouldSerializeAxisY ()
		{
			// Pane index 0 never serializes its AxisY content; later panes do.
			return this.index > 0;
		}
		#endregion
		// INTERNAL METHODS ///////////////////////////////////
		#region INTERNAL METHODS
		internal int CalculateExtent (IGraphicsEx gx, bool topMostPane)
		{
			// Height of the title band plus its gap, cached in m_iTitleHeight. Example: a 20 px
			// title with Separation -1 gives 20 + 4 = 24; no title with Separation -1 gives 15, or
			// 0 for the topmost pane; Separation 5 gives 25 with that title or 5 without one.
			int htPane = 0;
			if (null != m_title)
				htPane = m_title.GetHeight (gx);
			if (htPane > 0)
			{
				if (m_iSeparation >= 0)
					htPane += m_iSeparation;
				else
					htPane += iLineAdj;
			}
			else
			{
				if (m_iSeparation >= 0)
					htPane += m_iSeparation;
				else
					htPane += topMostPane ? 0 : iSeparation;
			}
			m_iTitleHeight = htPane;
			return htPane;
		}

		internal void LayoutAxes (ScaleInfoBase scaleInfo, IGraphicsEx gx, RepaintFlags rf, ref Rectangle drawingRectangle)
		{
			// A hidden pane leaves drawingRectangle unchanged.
			if (! this.visible)
				return;
			this.axesY.LayoutAxes (scaleInfo, gx, rf, ref drawingRectangle);
		}

		internal void PaintAxes (ScaleInfoBase scaleInfo, IGraphicsEx gx, int iNoSV, int iNoSH)
		{
			if (! this.visible)
				return;
			// Each axis is laid out with the pane's current offsets, so UpdateOffsets must already
			// have run for this layout pass.
			foreach (Axis axisY in this.axesY)
			{
				axisY.LayoutAxis (scaleInfo, gx, iNoSV, iNoSH, this.m_iOffsetMin, this.m_iOffsetMax);
			}
		}

		/// <summary>
		/// The title is drawn only when flagPaint carries Before. The returned flags come from the
		/// axis collection, or are None for a hidden pane.
		/// </summary>
		internal AxisPaint PaintBefore (MarkerPainter medida, Rectangle[] rgrc, AxisPaint flagPaint)
		{
			if (! this.visible)
				return AxisPaint.None;
			if ((flagPaint & AxisPaint.Before) != 0)
				DrawPane (medida);
			return this.axesY.PaintAxes (medida, rgrc, flagPaint);
		}

		internal void PaintContent (
						MarkerPainter medida,
						IAdornment oBackground,
						bool bHasAxes
						)
		{
			if (! this.visible)
				return;

			// The frame is drawn flat unless the Show3D attribute is set.
			if (! medida.IsFlag (AttributesFlags.Show3D))
				DrawPaneFrame (medida, oBackground);
			else
				Paint3DPaneFrame (medida);
			if (bHasAxes)
				((AxisCollection)this.axesY).UpdateAxes (medida);
		}

		private void DrawPaneFrame (PaintMarkBase medida, IAdornment oBackground)
		{
			UsedMargins margins_Bottom, margins_Top, margins_Left, margins_Right;
			Rectangle
				drawingBrdRectangle;
			Pen
				penAxisY				= null,
				penAxisX				= null;
			bool
				bDrawBottom, bDrawTop, bDrawLeft, bDrawRight;
			AxesStyle style;
			Color
				backColor,
				penColor;

			Axis axisY, axisX;

			// In monochrome the pane color is dropped, so only an adornment can fill the interior.
			if (medida.IsStyle (ChartStyles.Monochrome))
				backColor = Color.Transparent;
			else
			   backColor = this.BackColor;
			// Draw interior.
			if (null != this.Background)
				oBackground = this.m_oBkndAdornment;
			// The pane's own adornment, when set, replaces the one passed in. A fill happens for
			// any non-transparent color or any adornment, and only when the paint bar includes
			// Background.
			bool bDrawBackground = (backColor != Color.Transparent) || (null != oBackground);
			drawingBrdRectangle = this.GetInnerRectangle (medida.m_scaleInfo);
			if (bDrawBackground && ((medida.m_wPaintBar & PaintBar.Background) != 0))
			{
				// CurrentObject marks this pane as the owner of the drawing while the background
				// is painted, and is cleared right after.
				medida.m_gx.CurrentObject = this;
				PersistenceHelper.DrawPaneBackground (medida.m_gx, ref drawingBrdRectangle, oBackground, backColor);
				medida.m_gx.CurrentObject = null;
			}

			style = medida.m_axesStyle;
			switch (style)
			{
				// Colored Frame3D draws a one-pixel-larger outline in the pane color, or in the
				// ambient Background color when the pane color has zero alpha, and returns without
				// axis lines. Monochrome Frame3D instead falls through to the line drawing below.
				case AxesStyle.Frame3D:
					if (! medida.IsStyle (ChartStyles.Monochrome))
					{
						drawingBrdRectangle.Width += 1;
						drawingBrdRectangle.Height += 1;
						Color frameColor = this.BackColor;
						if (frameColor.A == 0)
							frameColor = ((IAmbientDisplay)m_ambient).GetElementColor (ElementColor.Background);
						SimpleBorderCore.DrawEdge (	medida.m_gx, ref drawingBrdRectangle,
													BorderCoreType.Outline,
													BorderCoreFlag.Left | BorderCoreFlag.Top | BorderCoreFlag.Right | BorderCoreFlag.Bottom,
													frameColor, false);
						return;
					}
					break;
				case AxesStyle.Math:
				case AxesStyle.FlatFrame:
					break;
				// Other axis styles draw no frame.
				default:
					return;
			}

			// Draw frame.
			if (style == AxesStyle.Math)
			{
				// With horizontal scale info, the Math style maps screen edges to rotated margins:
				// for example, the left edge is drawn only when the Bottom margin bit is in
				// m_usedMargins.
				if (medida.m_scaleInfo.m_bHorizontal)
				{
					margins_Left		= UsedMargins.Bottom;
					margins_Right		= UsedMargins.Top;
					margins_Bottom		= UsedMargins.Left;
					margins_Top			= UsedMargins.Right;
				}
				else
				{
					margins_Left		= UsedMargins.Left;
					margins_Right		= UsedMargins.Right;
					margins_Bottom		= UsedMargins.Bottom;
					margins_Top			= UsedMargins.Top;
				}
				bDrawLeft			= (medida.m_scaleInfo.m_usedMargins & margins_Left) != 0;
				bDrawRight			= (medida.m_scaleInfo.m_usedMargins & margins_Right) != 0;
				bDrawBottom			= (medida.m_scaleInfo.m_usedMargins & margins_Bottom) != 0;
				bDrawTop			= (medida.m_scaleInfo.m_usedMargins & margins_Top) != 0;
			}
			else
				bDrawBottom = bDrawTop = bDrawRight = bDrawLeft = true;

			// Monochrome forces black lines; otherwise Color.Empty is passed to CreatePen.
			if (medida.IsStyle (ChartStyles.Monochrome))
				penColor = Color.Black;
			else
				penColor = Color.Empty;

			axisY = medida.m_axisY;
			// Left and right edges use the Y axis line style. Inverted only changes the stroke
			// direction, from top to bottom.
			penAxisY = axisY.Line.CreatePen (penColor);
			try
			{
				if (bDrawLeft == true)
				{
					if ((axisY.Style & AxisStyles.Inverted) != 0)
						medida.m_gx.DrawLine (penAxisY, drawingBrdRectangle.Left, drawingBrdRectangle.Top,
											drawingBrdRectangle.Left, drawingBrdRectangle.Bottom);
					else
						medida.m_gx.DrawLine (penAxisY, drawingBrdRectangle.Left, drawingBrdRectangle.Bottom,
											drawingBrdRectangle.Left, drawingBrdRectangle.Top);
				}
				if (bDrawRight == true)
				{
					if ((axisY.Style & AxisStyles.Inverted) != 0)
						medida.m_gx.DrawLine (penAxisY, drawingBrdRectangle.Right, drawingBrdRectangle.Top,
											drawingBrdRectangle.Right, drawingBrdRectangle.Bottom);
					else
						medida.m_gx.DrawLine (penAxisY, drawingBrdRectangle.Right, drawingBrdRectangle.Bottom,
											drawingBrdRectangle.Right, drawingBrdRectangle.Top);
				}
			}
			finally
			{
				// Disposed in finally so the pen is released even if DrawLine throws.
				if (penAxisY != null) penAxisY.Dispose ();
			}

			axisX = medida.m_axisX;
			// Top and bottom edges use the X axis line style, stroked right to left when that axis
			// is Inverted.
			penAxisX = axisX.Line.CreatePen (penColor);
			try
			{
				if (bDrawTop == true)
				{
					if ((axisX.Style & AxisStyles.Inverted) != 0)
						medida.m_gx.DrawLine (penAxisX, drawingBrdRectangle.Right, drawingBrdRectangle.Top,
											drawingBrdRectangle.Left, drawingBrdRectangle.Top);
					else
						medida.m_gx.DrawLine (penAxisX, drawingBrdRectangle.Left, drawingBrdRectangle.Top,
											drawingBrdRectangle.Right, drawingBrdRectangle.Top);
				}
				if (bDrawBottom == true)
				{
					if ((axisX.Style & AxisStyles.Inverted) != 0)
						medida.m_gx.DrawLine (penAxisX,
											drawingBrdRectangle.Right, drawingBrdRectangle.Bottom,
											drawingBrdRectangle.Left, drawingBrdRectangle.Bottom);
					else
						medida.m_gx.DrawLine (penAxisX,
											drawingBrdRectangle.Left, drawingBrdRectangle.Bottom,
											drawingBrdRectangle.Right, drawingBrdRectangle.Bottom);
				}
			}
			finally
			{
				if (null != penAxisX) penAxisX.Dispose ();
			}
		}

		private void Paint3DPaneFrame (PaintMarkBase medida)
		{
			int marginX, marginY, marginFloor;
			Pen pen = null;
			bool wallPen;

			ScaleInfoBase scaleInfo = medida.m_scaleInfo;
			Color wallColor;
			bool dynamicFloorPresent = scaleInfo.HasFloor;
			// Look wall colors.
			if (medida.IsStyle (ChartStyles.Monochrome))
				wallColor = Color.Transparent;
			else
				wallColor = this.BackColor;
			// Set 3d attributes
			marginX = medida.m_scaleInfo.LogicalToPhysical (scaleInfo.m_wallWidth);
			Rectangle rect = this.GetInnerRectangle (scaleInfo);
			medida.m_gx.CurrentObject = null;
			// Draw fatter draw window.
			switch (medida.m_axesStyle)
			{
				default:
					// Pass
					return;
				case AxesStyle.Frame3D:
				case AxesStyle.FlatFrame:
					{
						Color penColor = wallColor;
						if (! medida.IsStyle (ChartStyles.Monochrome) && (penColor.A == 0))
							penColor = ((IAmbientDisplay)m_ambient).GetElementColor (ElementColor.Background);
						// wallPen reports whether the returned pen must be disposed here; the
						// check at the end relies on it.
						pen = medida.CreateBorderPen (penColor, BorderEffect.Opposite, out wallPen);
						Brush brush = new SolidBrush (penColor);
						medida.m_engine3D.SelectColor (medida.m_gx, brush, penColor, BorderEffect.None);
						// When scrolling is enabled and an axis auto-scrolls, its wall is at least
						// 8 px. Example: marginX 3 gives 8, while marginX 10 stays 10.
						bool scrolling = scaleInfo.IsStyle (ChartStyles.ScrollBars) && scaleInfo.IsStyle (ChartStyles.AllowScroll);
						// Draw window (x, y, z.
						if (scrolling && medida.m_axisY.AutoScroll)
							marginY = Math.Max (marginX, 8);
						else
							marginY = marginX;
						if (scrolling && medida.m_axisX.AutoScroll)
							marginFloor = Math.Max (marginX, 8);
						else
							marginFloor = marginX;
						Point3D p1 = new Point3D(), p2 = new Point3D();
						medida.m_gx.CurrentObject = this;
						p1.x = scaleInfo.m_xWall;
						// Side wall: a cuboid at m_xWall, marginY thick in the m_x3DSig direction.
						// It runs from the inner top to the bottom, plus the floor thickness when
						// a floor exists. In depth it extends past zMax when m_zSig > 0, or before
						// 0 otherwise.
						p2.x = scaleInfo.m_xWall + marginY * scaleInfo.m_x3DSig;
						p1.y = rect.Y;
						p2.y = rect.Bottom + (dynamicFloorPresent ? marginFloor : 0);
						p1.z = scaleInfo.m_zSig > 0 ? 0 : - marginX;
						p2.z = scaleInfo.m_zSig > 0 ? scaleInfo.m_zMax + marginX : scaleInfo.m_zMax;
						medida.m_engine3D.Cuboid (medida.m_gx, p1, p2, brush, pen, null, Face.All, Flag3D.None);
						// Back wall across the inner width at m_zWall, marginX thick in the m_zSig
						// direction; the y range is reused from the side wall.
						p1.x = rect.Left;
						p2.x = rect.Right;
						p1.z = scaleInfo.m_zWall;
						p2.z = scaleInfo.m_zWall + marginX * scaleInfo.m_zSig;
						medida.m_engine3D.Cuboid (medida.m_gx, p1, p2, brush, pen, null, Face.All, Flag3D.None);
						// Draw window (x, y).
						if (dynamicFloorPresent)
						{
							// Floor slab under the inner rectangle, spanning the full depth 0 to
							// zMax.
							p1.x = rect.Left;
							p2.x = rect.Right;
							p1.y = rect.Bottom;
							p2.y = rect.Bottom + marginFloor;
							p1.z = 0;
							p2.z = scaleInfo.m_zMax;
							medida.m_engine3D.Cuboid (medida.m_gx, p1, p2, brush, pen, null, Face.All, Flag3D.None);
						}
						// The brush is always created here, so it is always disposed; the pen only
						// when wallPen says so.
						brush.Dispose ();
						if (wallPen)
							pen.Dispose ();
						medida.m_gx.CurrentObject = null;
					}
					return;
				case AxesStyle.Math:
					{
						Color colorPenY;
						if (medida.IsStyle (ChartStyles.Monochrome))
							colorPenY = System.Drawing.Color.Black;
						else
							colorPenY = System.Drawing.Color.Empty;
						pen = medida.m_axisY.Line.CreatePen (colorPenY);
						// Math style in 3D: a Y line at the wall x, a bottom X line one pixel past
						// Right, and a depth line along z at the wall corner.
						medida.m_engine3D.DrawLine (medida.m_gx, pen, scaleInfo.m_xWall, rect.Y - 1, 0, scaleInfo.m_xWall, rect.Bottom, 0);
						pen.Dispose ();
						pen = medida.m_axisX.Line.CreatePen (colorPenY);
						medida.m_engine3D.DrawLine (medida.m_gx, pen, rect.Left, rect.Bottom, 0, rect.Right + 1, rect.Bottom, 0);
						medida.m_engine3D.DrawLine (medida.m_gx, pen, scaleInfo.m_xWall, rect.Bottom, 0, scaleInfo.m_xWall, rect.Bottom, scaleInfo.m_zMax);
						pen.Dispose ();
					}
				return;
			}
		}

		private void DrawPane (MarkerPainter medida)
		{
			ScaleInfoBase scaleInfo = medida.m_scaleInfo;
			// Title painting happens only through PaintBefore, which has already returned for
			// hidden panes.
			if (HasVisibleTitle (medida))
			{
				Rectangle rectDraw = this.GetPaneRectangle (scaleInfo);
				HighlightState state = HighlightState.Never;
				// The highlight state is resolved only when a highlight mode is active; otherwise
				// the title paints as Never.
				if (medida.m_modeHighlight != HighlightModes.None)
					state = medida.m_highlightManager.Resolver.GetState (HighlightType.Pane, this);
				m_title.Paint (medida, null, ref rectDraw, true, state);
			}
		}

		private bool HasVisibleTitle (PaintMarkBase medida)
		{
			// Titles are skipped in rotated views, both in painting and in hit testing.
			return ((null != m_title) && ! medida.m_rotatedView);
		}

		internal IUIObject HitTest (MarkerPainter medida, Rectangle[] rgrc, int x, int y, bool searchChildren)
		{
			// Hit order: axis objects first, then the inner plot area (only when children are not
			// searched), then the title band.
			IUIObject panel = this.axesY.FindAxisObjectAt (medida, rgrc, x, y, searchChildren);
			if (null != panel)
				return panel;
			if (! searchChildren)
			{
				Rectangle rectInner = this.GetInnerRectangle (medida.m_scaleInfo);
				// GetInnerRectangle is Empty for a hidden pane, so this test fails for it; axes
				// are still searched first.
				if (rectInner.Contains (x, y))
					return this;
			}
			// Calculate rectangle
			if (HasVisibleTitle (medida))
			{
				Rectangle rectDraw = this.GetPaneRectangle (medida.m_scaleInfo);
				if (rectDraw.Contains (x, y))
					return m_title;
			}
			return null;
		}

		internal Rectangle GetInnerRectangle (ScaleInfoBase m_scaleInfo)
		{
			Rectangle rectDraw	= Rectangle.Empty;
			// The switch on a constant acts as a block that break can leave early; a hidden pane
			// returns Rectangle.Empty.
			switch (0)
			{
				default:
					if (! this.visible)
						break;
					rectDraw = m_scaleInfo.m_rcChart;
					if (m_scaleInfo.m_bHorizontal)
					{
						// Horizontal layout shifts along X. Vertical layout measures the max
						// offset from the top. Example: rcChart Y=10, Height=300, offsets min 150
						// and max 20 give Y=30, Height=130.
						rectDraw.X += m_iOffsetMin;
						rectDraw.Width -= m_iOffsetMin + m_iOffsetMax;
					}
					else
					{
						rectDraw.Y += m_iOffsetMax;
						rectDraw.Height -= m_iOffsetMin + m_iOffsetMax;
					}
					break;
			}
			return rectDraw;
		}

		private Rectangle GetPaneRectangle (ScaleInfoBase m_scaleInfo)
		{
			Rectangle rectDraw = m_scaleInfo.m_rcChart;
			// Shifted up and right by the 3D depth displacement so the title sits on the front
			// face.
			rectDraw.Y -= m_scaleInfo.m_zDesp;
			rectDraw.X += m_scaleInfo.m_zDesp;
			int height = m_iTitleHeight;
			switch (0)
			{
				default:
					if (! m_scaleInfo.m_bHorizontal)
					{
				   		// Vertical: the band of m_iTitleHeight ends just above the inner
				   		// rectangle. Example: Y=10, zDesp 0, offsetMax 44, height 24 give Y=31,
				   		// Height=24. Horizontal: the band starts offsetMax + 1 px left of Right,
				   		// with the title height as width.
				   		rectDraw.Y += (m_iOffsetMax - height) + 1;
						rectDraw.Height = height;
					}
					else
					{
						rectDraw.X = rectDraw.Right - m_iOffsetMax - 1;
						rectDraw.Width = height;
					}
					break;
			}
			return rectDraw;
		}

		internal void DockTitle (ScaleInfoBase m_scaleInfo)
		{
			if (null != m_title)
			{
				// The dock side follows the orientation: Left when horizontal, Top otherwise.
				m_title.Dock = m_scaleInfo.m_bHorizontal ? DockArea.Left : DockArea.Top;
			}
		}

		internal void UpdateOffsets (int index, double dValMax, double dDatoMax, ref int iOffsetMax, ref int iOffsetMin)
		{
			// Advances the caller's running offsets by this pane's title height before the pane
			// offsets are computed. The int casts truncate, and dDatoMax must be nonzero. Example:
			// index 400, dDatoMax 2, dValMax 1, proportion 1, running offsets 0 and title 24 give
			// m_iOffsetMin = -24 and m_iOffsetMax = 400/2 + 24 = 224.
			iOffsetMax = iOffsetMax + this.m_iTitleHeight;
			iOffsetMin = iOffsetMin - this.m_iTitleHeight;
			m_iOffsetMin = (int)(((dValMax - m_dblProportion) * index) / dDatoMax + iOffsetMin);
			m_iOffsetMax = (int)(((dDatoMax - dValMax) * index) / dDatoMax + iOffsetMax);
		}


		internal int OffsetFromMin
		{
			get	{ return m_iOffsetMin; }
		}


		internal int OffsetFromMax
		{
			get	{ return m_iOffsetMax; }
		}


		internal void ResetOffsets ()
		{
			// Clears both offsets so stale values from an earlier layout are not used.
			m_iOffsetMin =  m_iOffsetMax = 0;
		}

		internal int Index
		{
			get	{ return this.index; }
		}

		internal IAmbient Ambient
		{
			get	{ return m_ambient; }
		}
#endregion
		// INTERFACE IUIObject /////////////////////////////////
		#region INTERFACE IUIObject
		HitType IHitTestElement.HitType
		{
			get { return HitType.Pane; }
		}

		object IHitTestElement.ContextData
		{
			get { return null; }
		}

		int IUIObject.GetCommandMenu()
		{
			// EditTitle is enabled only when title changes are allowed and the title is missing or
			// not rich text.
			m_ambient.GetCommand (CommandId.EditTitle).Enabled = (
					   (m_ambient.ScaleInfo.IsChangeAllowed (AllowChanges.Titles))
					&& ((null == m_title) || (m_title.RichText == false))
					);
			return IMenuId.Pane;
		}

		void IUIObject.OnCommandEvent (object sender, CommandsEventArgs e, ref bool cancelCookieCut)
		{
			CommandId idCommand = (CommandId)e.nID;
			switch (idCommand)
			{
				default:
					// Commands this pane does not handle are passed on by setting bContinue.
					e.bContinue = true;
					break;

				case CommandId.EditTitle:
					cancelCookieCut = false;
					// The Title getter creates the title if needed, so editing works on a pane
					// without one.
					this.Title.BeginEdit ();
					break;

				case CommandId.Color:
					Color colorChart = BackColor;
					Color colorSelected = m_ambient.GetPaletteColor (e.nID2);
					// Zero-alpha pane color: the pick goes to the chart's BackColor. Inherited
					// color: it goes to PlotAreaColor, keeping that color's alpha. Own color: it
					// goes to the pane, keeping the pane's alpha. The casts assume the ambient is
					// a Chart.
					if (colorChart.A == 0)
					{
						((Chart)m_ambient).BackColor = colorSelected;
					}
					else if (m_ambientBackColor.IsFromAmbient)
					{
						Chart chart = (Chart)m_ambient;
						Color color = chart.PlotAreaColor;
						chart.PlotAreaColor = PersistenceHelper.Blend (color.A, m_ambient.GetPaletteColor (e.nID2));
					}
					else
					{
						Color colorOwn = m_ambientBackColor.Get (null);
						BackColor = PersistenceHelper.Blend (colorOwn.A, colorSelected);
					}
					break;
			}
		}

		string IUIObject.GetString (UIString strType)
		{
			switch (strType)
			{
				default:
					return string.Empty;
				case UIString.State:
					// State text is 'B' and the index, for example "B,2" for index 2.
					return string.Format (CultureInfo.InvariantCulture, "{0},{1}",
						'B', this.index);
				case UIString.Text:
					// Text is empty when no title was created.
					return (null == m_title) ? string.Empty : m_title.Text;
				}
		}

		object IUIObject.GetValue (UIValue value)
		{
			switch (value)
			{
				default:
					return null;
				case UIValue.Background:
					// Background returns the resolved BackColor, boxed.
					return this.BackColor;
			}
		}

		bool IUIObject.MouseTrack (int x, int y)
		{
			// The pane never tracks the mouse.
			return false;
		}
#endregion

        public override string ToString()
        {
            // Shown one-based: index 0 gives "Pane #1", and the constructor default -1 gives "Pane
            // #0".
            return "Pane #" + (index + 1).ToString(CultureInfo.InvariantCulture);
        }

    }
	#endregion
}
