/*
 * Lays out and paints a docked frame made of an optional border adornment, an optional background
 * adornment and an ordered list of dockable bars, and hands the inner area that remains to a frame
 * client. LayoutFrame recomputes the per-side gaps and lets the border shrink the outer rectangle.
 * It then passes one BarLayoutEventArgs through the visible bars in list order and settles the
 * draw, back and inside rectangles that Paint reads later. The frameFlags field carries state
 * between layout and paint: Opaque comes from the border, HasSize and PendingLayout defer layout
 * until a size is known, and FullBorder decides whether Paint or PaintInClient draws the border.
 * Painting to an outside surface calls BeginPaint, DoPaint and EndPaint in that order, so that a
 * paint-only layout is done first and the normal layout is restored afterwards.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Drawing.Imaging;
using DravoTec.WinForms.Adornments;

namespace DravoTec.WinForms.Internal
{
	/// <summary>
	/// Opaque mirrors the Opaque flag of the border last given to GetAdornmentInfo. FullBorder is
	/// set when layout settled a draw rectangle. HasSize gates layout. PendingLayout remembers a
	/// full layout that was asked for before a size was known.
	/// </summary>
	[Flags]
	internal
		enum FrameFlags
	{
		Opaque = 1,
		FullBorder = 2,
		HasSize = 4,
		PendingLayout = 8

	};

	public abstract class DockableFrameCore : IPersistable, IFrame
	{
		private IFrameClient frameClient;
		/// <summary>
		/// Per side, the ExternalGap of the last visible bar docked there, or 0; rebuilt by
		/// RecalcGaps on each layout pass.
		/// </summary>
		private RECT gaps;
		/// <summary>
		/// The same client object seen as IAdornmentHost, or null when the client does not
		/// implement it.
		/// </summary>
		private IAdornmentHost adornmentHost;
		private IAdornment border, background;
		/// <summary>
		/// drawRectangle is where the border is drawn and backRectangle is the background area;
		/// both are rebuilt by each LayoutFrame pass and read by Paint.
		/// </summary>
		private Rectangle drawRectangle, backRectangle;
		private Point origin;
		private FrameFlags frameFlags;
		private Rectangle insideRectangle;
		/// <summary>
		/// Counter rather than flag: any nonzero value makes LayoutFrame return at once.
		/// </summary>
		private int ignoreLayout;
		private DravoTec.WinForms.Title titleToShow;
		/// <summary>
		/// Holds IDockableBar entries; list order is the order of layout, painting, events and
		/// serialization.
		/// </summary>
		private ArrayList bars;

		/// <summary>
		/// Gets or sets the external dimensions of the docked frame.
		/// </summary>	
		public abstract Rectangle OutsideRectangle { get; set; }

		public abstract void PostAdd(IDockableBar bar);

		protected DockableFrameCore(IFrameClient frameClient)
		{
			this.frameClient = frameClient;
			this.adornmentHost = frameClient as IAdornmentHost;
			this.origin = new Point(0, 0);
			this.bars = new ArrayList();
		}

		/// <summary>
		/// Raising IgnoreLayout first makes every later layout call return before it can reach the
		/// disposed adornments.
		/// </summary>
		public void Dispose()
		{
			IgnoreLayout++;
			if (border != null)
			{
				((IDisposable)border).Dispose();
				border = null;
			}
			if (background != null)
			{
				((IDisposable)background).Dispose();
				background = null;
			}
		}

		/// <summary>
		/// Gets or sets the Adornment used for the border area.
		/// </summary>
		public IAdornment Border
		{
			get
			{
				return border;
			}
			// Opaque is refreshed from the new border before the host relays out, so that the next
			// layout pass sees the right flag. A null value clears Opaque.
			set
			{
				border = value;
				if (border != null)
				{
					border.Host = adornmentHost;
				}
				GetAdornmentInfo(border);
				adornmentHost.RecalcLayout(true);
			}
		}

		public IAdornment Background
		{
			get
			{
				return background;
			}
			// Recomputes only the background's clip from the current draw and back rectangles,
			// without a new layout pass.
			set
			{
				background = value;
				if (background != null)
				{
					background.RecalcLayout(AdornmentItem.OffsetClipRectangle, ref drawRectangle, ref backRectangle, 0);
				}
			}
		}

		public IFrameAmbient Ambient
		{
			get
			{
				return frameClient;
			}
		}

		public bool FullBorder
		{
			get
			{
				return (frameFlags & FrameFlags.FullBorder) != 0;
			}
		}
		public bool HasSize
		{
			get
			{
				return (frameFlags & FrameFlags.HasSize) != 0;
			}
			// While false, LayoutFrame does no layout and only remembers a requested full layout
			// through PendingLayout.
			set
			{
				if (value)
				{
					frameFlags |= FrameFlags.HasSize;
				}
				else
				{
					frameFlags &= ~FrameFlags.HasSize;
				}
			}
		}

		public int IgnoreLayout
		{
			get
			{
				return ignoreLayout;
			}
			set
			{
				ignoreLayout = value;
			}
		}
		public Point Origin
		{
			get
			{
				return origin;
			}
		}
		public Rectangle InsideRectangle
		{
			get
			{
				return insideRectangle;
			}
		}
		public RECT Gaps
		{
			get
			{
				return gaps;
			}
		}
		/// <summary>
		/// Fills info from the client and returns the stored border, never the builtin substitute
		/// used for printing.
		/// </summary>
		public IAdornment GetAdornmentInfo(ref AdornmentInfo info)
		{
			frameClient.GetAdornmentInfo(ref info);
			return border;
		}

		/// <summary>
		/// Lays out a copy, so the border shrinking the rectangle does not write back into
		/// OutsideRectangle.
		/// </summary>
		public void RecalcLayout(IGraphicsEx gx, LayoutFlag flags)
		{
			Rectangle r = OutsideRectangle;
			this.LayoutFrame(gx, flags, ref r);
		}

		internal void LayoutFrame(IGraphicsEx gx, LayoutFlag layoutFlags, ref Rectangle rect)
		{
			if (this.ignoreLayout != 0)
			{
				return;
			}
			IAdornment adornmentBorder = this.border;
			// Example: a FullLayout call before HasSize is set only sets PendingLayout; the first
			// later call with a size runs the adornment refresh below and clears it.
			if ((this.frameFlags & FrameFlags.HasSize) == 0)
			{
				if ((layoutFlags & LayoutFlag.FullLayout) != 0)
				{
					this.frameFlags |= FrameFlags.PendingLayout;
				}
				return;
			}
			if (rect.Width == 0 || rect.Height == 0)
			{
				return;
			}
			// A SimpleBorder stands in for the stored border. Forcing FullLayout makes
			// GetAdornmentInfo set Opaque from that substitute.
			if ((layoutFlags & LayoutFlag.BuiltinBorder) != 0)
			{
				adornmentBorder = this.CreateDefaultBorder();
				layoutFlags |= LayoutFlag.FullLayout;
			}
			if ((layoutFlags & LayoutFlag.FullLayout) != 0 || (this.frameFlags & FrameFlags.PendingLayout) != 0)
			{
				this.frameFlags &= ~FrameFlags.PendingLayout;
				GetAdornmentInfo(adornmentBorder);
			}
			// The old gaps are kept so the client gets a PreLayout notice only when some side's
			// gap actually changed.
			RECT rectOld = this.gaps;
			RecalcGaps();
			// opaqueBorder is fixed for the pass (border opaque); drawSettled starts equal and turns true once a
			// draw rectangle has been settled, by an opaque border or by a bar or the final
			// ApplyLayout.
			bool opaqueBorder = (this.frameFlags & FrameFlags.Opaque) != 0;
			bool drawSettled = opaqueBorder;
			this.drawRectangle = rect;
			this.backRectangle = rect;
			// The border shrinks rect to its inside and sets backRectangle, but only for Border or
			// Interactive passes; otherwise the bars start from the full rectangle.
			if (adornmentBorder != null && (layoutFlags & (LayoutFlag.Border | LayoutFlag.Interactive)) != 0)
			{
				adornmentBorder.RecalcLayout(AdornmentItem.Border, ref rect, ref this.backRectangle, 0);
			}
			BarLayoutEventArgs barLayoutEventArgs = new BarLayoutEventArgs(adornmentBorder, adornmentHost, ref rect, gx, layoutFlags);
			barLayoutEventArgs.m_rectBack = this.backRectangle;
			if (opaqueBorder)
			{
				barLayoutEventArgs.m_bFixDraw = false;
			}
			// This runs after the args were built, so the client sees the args rectangle as left
			// by the border.
			if (!this.gaps.Equals(rectOld))
			{
				frameClient.LayoutClient(barLayoutEventArgs, LayoutClientState.PreLayout);
			}
			if ((layoutFlags & LayoutFlag.IgnoreBars) == 0)
			{
				IEnumerator enumerator = this.bars.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						IDockableBar dockableBar = (IDockableBar)enumerator.Current;
						// Interactive passes test bars with PaintBar.None; other passes use
						// IgnoreVisibility.
						if (dockableBar != null && dockableBar.Visible && dockableBar.PaintTest((layoutFlags & LayoutFlag.Interactive) != 0 ? PaintBar.None : PaintBar.IgnoreVisibility))
						{
							dockableBar.RecalcLayout(barLayoutEventArgs);
							// The first bar whose layout leaves m_bCalcDraw false fixes the draw
							// rectangle; later bars cannot move it.
							if (!drawSettled && !barLayoutEventArgs.m_bCalcDraw)
							{
								drawSettled = true;
								this.drawRectangle = barLayoutEventArgs.m_rectDraw;
							}
						}
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			// With no opaque border and no bar having settled it, ApplyLayout computes the draw
			// rectangle from what the bars left.
			if (!opaqueBorder && barLayoutEventArgs.m_bCalcDraw)
			{
				barLayoutEventArgs.ApplyLayout();
				drawSettled = true;
				this.drawRectangle = barLayoutEventArgs.m_rectDraw;
			}
			// A print-like pass that still has nothing settled draws into the remaining rectangle,
			// and the border is run again in mode 1 over it with a copy as the back rectangle.
			if ((layoutFlags & LayoutFlag.PrintLike) != 0 && !opaqueBorder && !drawSettled)
			{
				Rectangle r = barLayoutEventArgs.m_rect;
				this.drawRectangle = barLayoutEventArgs.m_rect;
				if (adornmentBorder != null)
				{
					adornmentBorder.RecalcLayout(AdornmentItem.Border, ref barLayoutEventArgs.m_rect, ref r, 1);
				}
			}
			if (drawSettled)
			{
				this.frameFlags |= FrameFlags.FullBorder;
			}
			else
			{
				this.frameFlags &= ~FrameFlags.FullBorder;
			}
			if (this.background != null)
			{
				this.background.RecalcLayout(AdornmentItem.OffsetClipRectangle, ref this.drawRectangle, ref this.backRectangle, 0);
			}
			this.origin = barLayoutEventArgs.m_rect.Location;
			// A paint-only pass notifies the client with LayoutPaint, skips the repaint, and
			// copies both location and size of the inner rectangle.
			if ((layoutFlags & LayoutFlag.NoVisible) != 0)
			{
				frameClient.LayoutClient(barLayoutEventArgs, LayoutClientState.LayoutPaint);
				this.insideRectangle = barLayoutEventArgs.m_rect;
				return;
			}
			frameClient.LayoutClient(barLayoutEventArgs, LayoutClientState.Layout);
			((IAmbientDisplay)frameClient).Repaint();
			// Only the size is copied, so a normal pass keeps the inside location from earlier
			// passes.
			this.insideRectangle.Size = barLayoutEventArgs.m_rect.Size;
		}

		/// <summary>
		/// Returns paintBarBase with ImageBack removed when ClientImage is set, and otherwise
		/// unchanged. On return r holds the inside rectangle.
		/// </summary>
		public PaintBar Paint(IGraphicsEx gx, ref Rectangle r, PaintBar paintBarBase)
		{
			PaintInfo paintInfo = default(PaintInfo);
			paintInfo.gx = gx;
			paintInfo.rMain = this.insideRectangle;
			bool opaqueBorder = (this.frameFlags & FrameFlags.Opaque) != 0;
			IAdornment adornmentBorder = this.border;
			// This is the same test BeginPaint uses to request BuiltinBorder, so the border
			// painted here matches the one laid out; the substitute always counts as opaque.
			if ((paintBarBase & PaintBar.ClientComp) == 0 && (paintBarBase & (PaintBar.Print | PaintBar.ClientCompB)) != 0 &&
				adornmentBorder != null && (adornmentBorder.Flags & AdornmentFlags.Builtin) == 0)
			{
				adornmentBorder = this.CreateDefaultBorder();
				opaqueBorder = true;
			}
			if ((paintBarBase & PaintBar.ClientImage) != 0)
			{
				paintBarBase |= PaintBar.ImageBack;
			}
			PaintBar result = paintBarBase;
			paintInfo.adornment = adornmentBorder;
			frameClient.GetAdornmentInfo(ref paintInfo.adornmentInfo);
			Color backgroundColor = paintInfo.adornmentInfo.clrBack;
			IAdornment adornmentInfoBack = paintInfo.adornmentInfo.adornmentBack;
			paintInfo.adornmentBack = adornmentInfoBack;
			// The border is drawn unless Edge is set without ClientComp; BeginPaint uses the same
			// rule for LayoutFlag.Border.
			bool drawBorder = (paintBarBase & PaintBar.Edge) == 0 || (paintBarBase & PaintBar.ClientComp) != 0;
			if ((paintBarBase & PaintBar.ClientImage) != 0)
			{
				result &= ~PaintBar.ImageBack;
				paintInfo.paintBar = paintBarBase | PaintBar.ClientNoB;
				if (this.titleToShow != null)
				{
					// Releasing the title here nulls it, so the later ReleaseTitle(false) runs
					// only when ClientImage is not set.
					this.ReleaseTitle(true);
				}
				if (adornmentBorder == null)
				{
					PersistenceHelper.Fill(ref paintInfo, ref this.backRectangle, this.background, backgroundColor);
				}
				else if (opaqueBorder)
				{
					// With an opaque border, the back rectangle is derived from r in mode 1 and
					// its corner becomes the fill offset.
					paintInfo.adornmentInfo.rBack = r;
					Rectangle rectangle = r;
					if (drawBorder)
					{
						adornmentBorder.RecalcLayout(AdornmentItem.Border, ref rectangle, ref paintInfo.adornmentInfo.rBack, 1);
					}
					paintInfo.adornmentInfo.ptOffset = paintInfo.adornmentInfo.rBack.Location;
					paintInfo.paintBar |= (PaintBar.Background | PaintBar.FrameXor);
					PersistenceHelper.Fill(ref paintInfo, ref paintInfo.adornmentInfo.rBack, this.background, backgroundColor);
					// FrameXor is set only for the background fill and is cleared again here,
					// together with FrameEx.
					paintInfo.paintBar &= ~(PaintBar.FrameXor | PaintBar.FrameEx);
				}
			}
			// NewOffset, which DoPaint always adds, forces the border draw even when layout did
			// not set FullBorder.
			if ((this.frameFlags & FrameFlags.FullBorder) != 0 || (paintBarBase & PaintBar.NewOffset) != 0)
			{
				paintInfo.adornmentInfo.clrBack = backgroundColor;
				paintInfo.adornmentInfo.bNoBack = opaqueBorder;
				if (opaqueBorder)
				{
					paintInfo.adornmentInfo.adornmentBack = adornmentInfoBack;
				}
				paintInfo.adornmentInfo.dockBorder = DockBorder.None;
				r = this.drawRectangle;
				if (adornmentBorder != null && drawBorder)
				{
					adornmentBorder.Draw(AdornmentItem.Border, paintInfo.gx, ref r, ref paintInfo.adornmentInfo, ref paintInfo);
				}
			}
			if (this.titleToShow != null)
			{
				this.ReleaseTitle(false);
			}
			// Bars are tested against paintBarBase in PaintBars but are painted with these
			// extended flags.
			paintInfo.paintBar = paintBarBase | PaintBar.ClientNoB | PaintBar.ClientComp;
			if (opaqueBorder)
			{
				paintInfo.paintBar |= PaintBar.Background;
			}
			paintInfo.r = r;
			this.PaintBars(paintBarBase, ref paintInfo);
			r = this.insideRectangle;
			return result;
		}

		private void PaintBars(PaintBar paintBar, ref PaintInfo paintInfo)
		{
			// SkipBars paints nothing, which leaves only the border and background.
			if ((paintBar & PaintBar.SkipBars) != 0)
			{
				return;
			}
			IEnumerator enumerator = this.bars.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					IDockableBar dockableBar = (IDockableBar)enumerator.Current;
					if (dockableBar != null && dockableBar.Visible && dockableBar.PaintTest(paintBar))
					{
						dockableBar.Paint(paintInfo.paintBar, ref paintInfo);
					}
				}
			}
			finally
			{
				IDisposable disposable2 = enumerator as IDisposable;
				if (disposable2 != null)
				{
					disposable2.Dispose();
				}
			}
		}

		/// <summary>
		/// Entries that are not IDockableBar are skipped without error.
		/// </summary>
		public void SendBarEvent(BarEvent barEvent, object objParam)
		{
			IEnumerator enumerator = this.bars.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					IDockableBar dockableBar = current as IDockableBar;
					if (dockableBar != null)
					{
						dockableBar.BarEvent(barEvent, objParam);
					}
				}
			}
			finally
			{
				IDisposable disposable2 = enumerator as IDisposable;
				if (disposable2 != null)
				{
					disposable2.Dispose();
				}
			}
		}

		/// <summary>
		/// Example for GetBarPosition: with bar ZOrders 1, 3 and 5, a new bar with ZOrder 3 goes to
		/// index 2, after the equal one. ZOrder 0 appends at the end.
		/// </summary>
		public virtual void Add(IDockableBar bar, bool designMode)
		{
			AmbientUtils.SetFrameAmbient(bar, this.frameClient);
			int barPosition = this.GetBarPosition(bar);
			if (barPosition == -1)
			{
				this.bars.Add(bar);
			}
			else
			{
				this.bars.Insert(barPosition, bar);
			}
			bar.AddToFrame(this);
		}

		/// <summary>
		/// Relays out with no graphics so that gaps and the rectangles drop the removed bar.
		/// </summary>
		public virtual void RemoveBar(IDockableBar barImpl)
		{
			this.bars.Remove(barImpl);
			RecalcLayout(null, LayoutFlag.FullLayout);
		}

		public virtual void DeleteAll(bool disposing, object controlMain)
		{
			this.bars.Clear();
			RecalcLayout(null, LayoutFlag.FullLayout);
		}

		/// <summary>
		/// Draws the border only when layout did not settle a full border and a border exists; the
		/// border is drawn with FrameXor.
		/// </summary>
		public virtual PaintBar PaintInClient(IGraphicsEx gx, ref Rectangle r, PaintBar paint)
		{
			if ((this.frameFlags & FrameFlags.FullBorder) != 0 || this.border == null)
			{
				return paint;
			}
			PaintInfo paintInfo = default(PaintInfo);
			paintInfo.gx = gx;
			paintInfo.paintBar = (paint | PaintBar.FrameXor);
			GetAdornmentInfo(ref paintInfo.adornmentInfo);
			if (this.titleToShow != null)
			{
				this.ReleaseTitle(true);
			}
			this.border.Draw(AdornmentItem.Border, gx, ref r, ref paintInfo.adornmentInfo, ref paintInfo);
			return paint;
		}

		/// <summary>
		/// Layout: each non-null bar is written as _Pos 1 followed by its contents, a closing _Pos
		/// 0 ends the list, and the border and background come after it. On load, bars go through
		/// Add, so ZOrder placement applies again.
		/// </summary>
		void IPersistable.Serialize(bool saving, IPersistBase persist)
		{
			short pos = 1;
			if (saving)
			{
				IEnumerator enumerator = this.bars.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						IDockableBar dockableBar = (IDockableBar)enumerator.Current;
						if (dockableBar != null)
						{
							persist.Serialize("_Pos", ref pos, 0);
							persist.Serialize("_Contents", dockableBar, null, ObjFlags.Contents);
						}
					}
				}
				finally
				{
					IDisposable disposable2 = enumerator as IDisposable;
					if (disposable2 != null)
					{
						disposable2.Dispose();
					}
				}
				pos = 0;
				persist.Serialize("_Pos", ref pos, 0);
			}
			else
			{
				persist.Serialize("_Pos", ref pos, 0);
				while (pos != 0)
				{
					IDockableBar barNew = (IDockableBar)persist.Serialize("_Contents", null, null, ObjFlags.Contents);
					this.Add(barNew, false);
					// The closing _Pos 0 equals its default, which a text format does not write, so
					// a missing entry has to read as 0.
					pos = 0;
					persist.Serialize("_Pos", ref pos, 0);
				}
			}
			this.border = (IAdornment)persist.Serialize("_Adornment", this.border, null, ObjFlags.ReuseIfPossible);
			this.background = (IAdornment)persist.Serialize("_AdornmentBack", this.background, null, ObjFlags.ReuseIfPossible);
			// A loaded border gets its host and the Opaque flag is refreshed; no layout is started
			// here.
			if (!saving)
			{
				if (this.border != null)
				{
					this.border.Host = this.adornmentHost;
				}
				GetAdornmentInfo(this.border);
			}
		}

		/// <summary>
		/// Outputs the flags for a paint-only layout and the flags EndPaint uses to restore.
		/// Example: Print without ClientComp or Edge, and a non-builtin border, gives NoVisible,
		/// ClientImage, PrintLike, Border, Print and BuiltinBorder, with reset NoVisible and
		/// FullLayout.
		/// </summary>
		public void BeginPaint(IGraphicsEx gx, ref Rectangle r, PaintBar paintBar, out LayoutFlag layoutPaint, out LayoutFlag layoutReset)
		{
			layoutPaint = (LayoutFlag.NoVisible | LayoutFlag.ClientImage | LayoutFlag.PrintLike);
			layoutReset = LayoutFlag.NoVisible;
			if ((paintBar & PaintBar.Edge) == 0 || (paintBar & PaintBar.ClientComp) != 0)
			{
				layoutPaint |= LayoutFlag.Border;
			}
			if ((paintBar & PaintBar.Print) != 0)
			{
				layoutPaint |= LayoutFlag.Print;
			}
			if ((paintBar & PaintBar.ClientComp) == 0 && (paintBar & (PaintBar.Print | PaintBar.ClientCompB)) != 0)
			{
				if (this.border != null && (this.border.Flags & AdornmentFlags.Builtin) == 0)
				{
					layoutPaint |= LayoutFlag.BuiltinBorder;
				}
				// FullLayout in the reset pass makes EndPaint re-read Opaque from the real border
				// after the builtin substitute changed it.
				layoutReset |= LayoutFlag.FullLayout;
			}
			// A copy is used so the caller's rectangle is not shrunk by the layout.
			Rectangle r2 = r;
			this.LayoutFrame(gx, layoutPaint, ref r2);
			// Built over insideRectangle by reference, so the PreLayoutPaint notice works on the
			// inside area just computed.
			BarLayoutEventArgs barLayoutEventArgs = new BarLayoutEventArgs(this.border, this.adornmentHost, ref this.insideRectangle, gx, layoutPaint);
			this.frameClient.LayoutClient(barLayoutEventArgs, LayoutClientState.PreLayoutPaint);
		}

		public void DoPaint(IGraphicsEx gx, ref Rectangle r, PaintBar paintBar, LayoutFlag layoutPaint)
		{
			paintBar |= (PaintBar.FrameEx | PaintBar.NewOffset);
			PaintBar paint = this.Paint(gx, ref r, paintBar);
			this.frameClient.PaintClient(paint, gx, ref this.insideRectangle);
		}

		public void EndPaint(IGraphicsEx gx, LayoutFlag layoutReset)
		{
			// The reset flags include NoVisible, so the client gets LayoutPaint and no repaint is
			// triggered.
			this.RecalcLayout(gx, layoutReset);
		}

		public void AddObjectToShow(object objToShow)
		{
			// Anything that is not a Title clears the held title.
			this.titleToShow = (objToShow as DravoTec.WinForms.Title);
		}

		public IEnumerable Bars
		{
			get
			{
				return this.bars;
			}
		}

		internal IAdornment CreateDefaultBorder()
		{
			IAdornment defaultBorder = new SimpleBorder();
			defaultBorder.Host = this.adornmentHost;
			return defaultBorder;
		}

		/// <summary>
		/// titleToShow must be non-null. True clears both flags and drops the title; false clears
		/// only NoBackground and keeps it.
		/// </summary>
		internal void ReleaseTitle(bool release)
		{
			if (release)
			{
				this.titleToShow.Flags &= ~(AdornmentFlags2.NoBackground | AdornmentFlags2.ShowInFrame);
				this.titleToShow = null;
				return;
			}
			this.titleToShow.Flags &= ~AdornmentFlags2.NoBackground;
		}

		/// <summary>
		/// Example: visible bars docked Left with gaps 4 and then 2 give a left gap of 2, because a
		/// later bar overwrites an earlier one on the same side.
		/// </summary>
		protected void RecalcGaps()
		{
			IDockableBar dockableBar;
			DockArea dockArea;
			int externalGap;
			this.gaps.left = (this.gaps.top = (this.gaps.right = (this.gaps.bottom = 0)));
			IEnumerator enumerator = this.bars.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					dockableBar = (IDockableBar)enumerator.Current;
					if (dockableBar != null)
					{
						if (dockableBar.Visible)
						{
							dockArea = dockableBar.Dock;
							externalGap = dockableBar.ExternalGap;
							switch (dockArea)
							{
								case DockArea.Left:
									this.gaps.left = externalGap;
									break;
								case DockArea.Top:
									this.gaps.top = externalGap;
									break;
								case DockArea.Right:
									this.gaps.right = externalGap;
									break;
								case DockArea.Bottom:
									this.gaps.bottom = externalGap;
									break;
							}
						}
					}
				}
			}
			finally
			{
				IDisposable disposable2 = enumerator as IDisposable;
				if (disposable2 != null)
				{
					disposable2.Dispose();
				}
			}
		}
		/// <summary>
		/// A null adornment or one without Opaque clears the frame's Opaque flag.
		/// </summary>
		protected void GetAdornmentInfo(IAdornment adornment)
		{
			if (adornment != null && (adornment.Flags & AdornmentFlags.Opaque) != 0)
			{
				this.frameFlags |= FrameFlags.Opaque;
				return;
			}
			this.frameFlags &= ~FrameFlags.Opaque;
		}
		/// <summary>
		/// Counts the leading bars with ZOrder not above the new one; a null entry stops the count.
		/// </summary>
		protected int GetBarPosition(IDockableBar barNew)
		{
			int zOrder = barNew.ZOrder;
			if (0 == zOrder)
			{
				return -1;
			}
			int position = 0;
			IEnumerator enumerator = this.bars.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					IDockableBar dockableBar = (IDockableBar)enumerator.Current;
					if (dockableBar == null)
					{
						break;
					}
					if (dockableBar.ZOrder > zOrder)
					{
						break;
					}
					position++;
				}
			}
			finally
			{
				IDisposable disposable2 = enumerator as IDisposable;
				if (disposable2 != null)
				{
					disposable2.Dispose();
				}
			}
			return position;
		}

		public void PaintToGraphics(IGraphicsEx gx, ref Rectangle r, PaintBar paintBar)
		{
			// Setting HasSize keeps LayoutFrame from deferring, which is needed for painting that
			// happens before any on-screen size is known.
			this.HasSize = true;
			LayoutFlag layoutFlag;
			LayoutFlag layoutReset;
			this.BeginPaint(gx, ref r, paintBar, out layoutFlag, out layoutReset);
			this.DoPaint(gx, ref r, paintBar, layoutFlag);
			this.EndPaint(gx, layoutReset);
		}

		public Bitmap PaintToBitmap(Size size, PaintBar paintBar)
		{
			DravoTec.WinForms.GraphicsBuffer graphicsBuffer = new BitmapGraphicsBuffer();
			Rectangle rectangle = new Rectangle(0, 0, size.Width, size.Height);
			Graphics graphics = graphicsBuffer.RequestBuffer(null, size.Width, size.Height);
			GraphicsEx graphics2 = new GraphicsEx(graphics);
			this.PaintToGraphics(graphics2, ref rectangle, paintBar);
			Bitmap result = graphicsBuffer.PaintBuffer(true);
			graphics2.Dispose();
			graphicsBuffer.Dispose();
			return result;
		}
		public void PaintToMetafile(Metafile mf, Size size)
		{
			Graphics graphic = Graphics.FromImage(mf);
			GraphicsEx graphicsEx = new GraphicsEx(graphic);
			Rectangle r = new Rectangle(0, 0, size.Width, size.Height);
			// The fill covers one pixel beyond size on each axis before the single-bar image is
			// painted on top.
			graphicsEx.FillRectangle(Brushes.Transparent, 0, 0, size.Width + 1, size.Height + 1);
			this.PaintToGraphics(graphicsEx, ref r, PaintBar.SingleBarImage);
			graphicsEx.Dispose();
		}
	}
}
