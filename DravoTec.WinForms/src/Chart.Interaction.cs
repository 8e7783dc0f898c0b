/*
 * Connects the chart control to its hosting contracts and to user input. Mouse, keyboard, focus
 * and wheel input become axis scrolling or highlight handling, and keyboard extensions get each
 * key and focus event first and may claim it. The adornment, container and frame-client members
 * turn layout and dirty notices into InvalidateComponents calls with RepaintFlags. OnPaint runs a
 * pending layout pass before the frame paints. The renderContext.m_pendingUpdates bits and
 * stateFlags are state that many of these members both read and set.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Resources;
using System.Security;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using DravoTec.WinForms.Adornments;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.Internal.Highlight;

namespace DravoTec.WinForms
{
    public partial class Chart : Control, IDeserializationCallback, IFrameClient, IAdornmentHost, IContainerX, IDualData, IDataAmbient, IPaintDCHost, IPersistable, ISerializable, ISupportInitialize, IChartComponent
	{
		/// <summary>
		/// Builds each attribute set lazily and caches it in a static field, so every caller gets
		/// the same instance and a change to it shows in every chart. Lines get line width 2 and
		/// marker size 4. Pie returns the pie set (border width 2) only when highlightSource can
		/// highlight series, and otherwise the area set with borders between segments. Any other
		/// gallery returns null.
		/// </summary>
		internal static PointAttributes GetPointAttributes(Gallery gallery, object highlightSource) 
		{
			bool canHighlightSeries = false;
			IHighlightManager highlightManager = null;
			switch (gallery)
			{
				case Gallery.Lines:
				{
					if (linePointAttributes == null)
					{
						linePointAttributes = new PointAttributes();
						linePointAttributes.Line.Width = 2;
						linePointAttributes.MarkerSize = 4;
					}
					return linePointAttributes;
				}
				case Gallery.Bar:
				{
					if (barPointAttributes == null)
					{
						barPointAttributes = new PointAttributes();
					}
					return barPointAttributes;
				}
				case Gallery.Pie:
				{
					canHighlightSeries = false;
					highlightManager = highlightSource as IHighlightManager;
					if (highlightManager != null)
					{
						// The probe uses an empty SeriesPointInfo, and any answer other than
						// Highlightable.No counts as able.
						canHighlightSeries = highlightManager.CanHighlight(HighlightType.Series, new SeriesPointInfo()) != Highlightable.No;
					}
					// A null source, or one that is not an IHighlightManager, leaves the flag
					// false and so gives the area set.
					if (!canHighlightSeries)
					{
						if (areaPointAttributes == null)
						{
							areaPointAttributes = new PointAttributes();
							areaPointAttributes.Border.BetweenSegments = true;
							areaPointAttributes.Border.Width = 2;
						}
						return areaPointAttributes;
					}
					if (piePointAttributes == null)
					{
						piePointAttributes = new PointAttributes();
						piePointAttributes.Border.Width = 2;
					}
					return piePointAttributes;
				}
				default:
				{
					return null;
				}	
			}
		}
		
		/// <summary>
		/// Pins the highlight on an object and marks a pending command. A call that gets past
		/// the Enabled check adds one Lock level unless one is already held, which ClearHighlightLock
		/// releases once the hasPendingLayout flag is set.
		/// </summary>
		internal void ShowHighlightedObject(IUIObject uiObject)
		{
			IHighlightManager highlightManager = this.highlightAttributes;
			if (!this.highlightAttributes.Enabled)
			{
				return;
			}
			highlightManager.ShowHighlightedObject(uiObject, MouseButtons.Right);
			// Because of the flag, repeated calls take at most one lock level, so a single
			// ClearHighlightLock balances any number of calls.
			if (!this.hasPendingLayout)
			{
				this.hasPendingLayout = true;
				highlightManager.Lock(1);
			}
			// This is set on every call that passes the Enabled check, even when the lock was
			// already held.
			this.commandDispatcher.userCommandPending = true;
		}

		/// <summary>
		/// Does nothing unless the flag is set, so a second call releases nothing. When
		/// clearHighlight is true, the highlight is cleared only after the lock level has been
		/// released.
		/// </summary>
		internal void ClearHighlightLock(bool clearHighlight)
		{
			if (!this.hasPendingLayout)
			{
				return;
			}
			this.hasPendingLayout = false;
			IHighlightManager highlightManager = this.highlightAttributes;
			highlightManager.Lock(-1);
			if (clearHighlight)
			{
				highlightManager.ClearHighlight(null);
			}
		}

		IGraphicsEx CreateGraphicsEx()
		{
			return new GraphicsEx(this.CreateGraphics());
		}

		/// <summary>
		/// Uses the parent's BackColor, and falls back to white when there is no parent or when
		/// reading it throws SecurityException.
		/// </summary>
		Color DefaultPageColor
		{
			get 
			{
				Color blank = Color.White;
				try
				{
					if (this.Parent != null)
					{
						blank = this.Parent.BackColor;
					}
				}
				catch (SecurityException)
				{
					return Color.White;
				}
				return blank;
			}
		}
		
		void IAmbientDisplay.ShowContextMenu(Point location, IUIObject uiObject, bool useKeyboard)
		{
			this.chartContext.ShowContextMenu(location, uiObject, useKeyboard);
		}
		
		void IAmbient.SetFocus()
		{
			this.Focus();
		}
		
		/// <summary>
		/// After the gallery repaints, the data grid is repainted too, but only while it is
		/// visible, so it shows the changed point.
		/// </summary>
		void IDataAmbient.InvalidatePoint(int index, GalleryProp galleryProp, bool recalc, bool paint, int series)
		{
			this.chartContext.PaintGallery(index, galleryProp, recalc, paint, series);
			if (BarVisibilityHelper.IsVisible(this.dataGrid))
			{
				this.dataGrid.Repaint();
			}
		}
		
		void IDataAmbient.ScrollPlotArea(int amount, bool horizontal, bool absolute)
		{
			this.chartContext.PaintScale(amount, horizontal, absolute);
		}
		
		/// <summary>
		/// Returns null when no DataSource is set. A set source with no resolvable provider gives
		/// an empty collection instead, so callers can tell the two cases apart.
		/// </summary>
		PropertyDescriptorCollection IDataAmbient.CurrentDataSourceColumns
		{
			get 
			{
				if (this.DataSource == null)
				{
					return null;
				}
				IDataProvider dataProvider = this.DataSourceSettings.ResolveDataProvider();
				if (dataProvider != null)
				{
					return dataProvider.GetItemProperties();
				}
				return new PropertyDescriptorCollection(new PropertyDescriptor[0]);
			}
		}
		
		/// <summary>
		/// Unlike CurrentDataSourceColumns, a source with no detected provider gives null here.
		/// </summary>
		PropertyDescriptorCollection IDataAmbient.GetDataSourceColumns(object dataSource)
		{
			IDataProvider dataProvider = DataSourceSettings.DetectDataProvider(dataSource, this);
			if (dataProvider == null)
			{
				return null;
			}
			return dataProvider.GetItemProperties();
		}
		
		/// <summary>
		/// Layout changes request PreLayout or Layout. Any other change only needs a
		/// ContainerRefresh.
		/// </summary>
		void IAdornmentHost.OnAdornmentDirty(bool layoutChanged, bool preLayout)
		{
			if (layoutChanged)
			{
				this.InvalidateComponents(preLayout ? RepaintFlags.PreLayout : RepaintFlags.Layout);
			}
			else
			{
				this.InvalidateComponents(RepaintFlags.ContainerRefresh);
			}
		}
		
		void IAdornmentHost.RecalcLayout(bool preLayout)
		{
			this.InvalidateComponents(preLayout ? RepaintFlags.PreLayout : RepaintFlags.Layout);
		}
		
		Graphics IContainerX.CreateGraphics()
		{
			if (this.chartContext != null)
			{
				return this.chartContext.CreateGraphics();
			}
			return null;
		}
		
		/// <summary>
		/// Nothing happens while SuspendInvalidate is set in stateFlags. An empty rect invalidates
		/// the whole window. In both cases DCDirty is added to the pending updates.
		/// </summary>
		void IContainerX.Invalidate(Rectangle rect)
		{
			if ((this.stateFlags & ChartState.SuspendInvalidate) != 0)
			{
				return;
			}
			if (!rect.IsEmpty)
			{
				this.chartContext.Invalidate(rect);
			}
			else
			{
				this.chartContext.Invalidate();
			}
			this.renderContext.m_pendingUpdates |= RepaintFlags.DCDirty;
		}		

		
		Object IContainerX.Window
		{
			get 
			{
				return this.chartContext;
			}
		}
		
		/// <summary>
		/// Layout moves chartContext to args.m_rect and requests Paint. PreLayout requests Refresh,
		/// PreLayoutPaint is handled below, LayoutPaint requests All, and any other state is
		/// ignored.
		/// </summary>
		void IFrameClient.LayoutClient(BarLayoutEventArgs args, LayoutClientState state)
		{
			if (state != LayoutClientState.Layout)
			{
				if (state == LayoutClientState.PreLayout)
				{
					this.InvalidateComponents(RepaintFlags.Refresh);
					return;
				}
				if (state == LayoutClientState.PreLayoutPaint)
				{
					// The frame has just been laid out for this paint: a frame layout still pending for
					// the screen waits until after it, so that the chart is laid out in args.m_rect.
					RepaintFlags recalculate = this.renderContext.m_pendingUpdates & RepaintFlags.Recalculate;
					this.renderContext.m_pendingUpdates &= ~RepaintFlags.Recalculate;
					this.InvalidateComponents(RepaintFlags.All);
					this.UpdateChartBounds(args.m_gx, (args.m_flags & LayoutFlag.Print) != 0, ref args.m_rect);
					// Only the Recalculate bits saved before are added back. Bits that
					// InvalidateComponents set in between are kept.
					this.renderContext.m_pendingUpdates |= recalculate;
					return;
				}
				if (state != LayoutClientState.LayoutPaint)
				{
					return;
				}
				this.InvalidateComponents(RepaintFlags.All);
				return;
			}
			this.chartContext.SetBounds(args.m_rect.X, args.m_rect.Y, args.m_rect.Width, args.m_rect.Height);
			this.InvalidateComponents(RepaintFlags.Paint);
		}		
		
		/// <summary>
		/// These five handlers route component mouse input into the chart's own OnMouse overrides,
		/// so the chart's public mouse events fire for it.
		/// </summary>
		void IChartComponent.HandleMouseDown(HitTestEventArgs e)
		{
			this.OnMouseDown(e);
		}
		
		void IChartComponent.HandleMouseUp(HitTestEventArgs e)
		{
			this.OnMouseUp(e);
		}
		
		void IChartComponent.HandleMouseMove(HitTestEventArgs e)
		{
			this.OnMouseMove(e);
		}
		
		void IChartComponent.HandleMouseClick(HitTestEventArgs e)
		{
			this.OnMouseClick(e);
		}
		
		void IChartComponent.HandleMouseDoubleClick(HitTestEventArgs e)
		{
			this.OnMouseDoubleClick(e);
		}
		
		/// <summary>
		/// These two widen access so code in this assembly can raise the enter and leave events.
		/// They only call the base.
		/// </summary>
		protected internal void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
		}
		
		protected internal void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
		}
		
		/// <summary>
		/// When a keyboard extension returns true, it claims the focus change and the GotFocus
		/// event is not raised. OnLostFocus works the same way with false.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			if (this.extensionCollection != null && this.extensionCollection.InvokeOnExtensions(ExtensionKind.Keyboard, IKeyboardXMethod.SetFocus, new object[] { true }))
			{
				return;
			}
			base.OnGotFocus(e);
		}
		
		protected override void OnLostFocus(EventArgs e)
		{
			if (this.extensionCollection != null && this.extensionCollection.InvokeOnExtensions(ExtensionKind.Keyboard, IKeyboardXMethod.SetFocus, new object[] { false }))
			{
				return;
			}
			base.OnLostFocus(e);
		}
		
		/// <summary>
		/// One notch of 120 delta is one scroll position. Integer division turns a delta under 120
		/// into no move, yet OnUserScroll is still raised. Example: Delta 240 at position 5 on a
		/// non-horizontal chart gives 3. Only the upper end is clamped, at ScrollSize.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			int outer = this.AxisX.ScrollPosition;
			if (!this.renderContext.m_bHorizontal)
			{
				outer -= e.Delta / 120;
			}
			else
			{
				outer += e.Delta / 120;
			}
			this.AxisX.ScrollPosition = Math.Min(outer, this.AxisX.ScrollSize);
			this.OnUserScroll(new AxisEventArgs(this.AxisX));
		}
		
		/// <summary>
		/// Runs in this order: extensions first, then the base (user KeyDown handlers, which may
		/// set Handled), then highlight keys, and last the scroll keys. pos1 holds the X-axis delta
		/// and pos2 the Y-axis delta.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (this.extensionCollection != null && this.extensionCollection.InvokeOnExtensions(ExtensionKind.Keyboard, IKeyboardXMethod.KeyDown, new object[] { e }))
			{
				return;
			}
			base.OnKeyDown(e);
			
			int pos1 = 0; int pos2 = 0;
			if (e.Handled)
			{
				return;
			}
			if (this.highlightAttributes.IsHighlighting)
			{
				this.highlightAttributes.HandleKey(true, e, this.chartContext);
				return;
			}
			switch (e.KeyCode)
			{
				case Keys.Home:
				{
					// Home and End compute the delta that reaches 0 or ScrollSize. Example: at
					// position 7 with ScrollSize 20, End gives 13.
					pos1  = -this.AxisX.ScrollPosition;
					break;
				}
				case Keys.Left:
				{
					pos1 = -1;
					break;
				}
				case Keys.Right:
				{
					pos1 = 1;
					break;
				}
				case Keys.End:
				{
					pos1 = this.AxisX.ScrollSize - this.AxisX.ScrollPosition;
					break;
				}
				case Keys.PageUp:
				{
					// A page is m_nNumMark divided by CurrentStep, truncated. Example: 10 and 2
					// scroll 5 positions back.
					pos1 = -(int) (this.renderContext.m_nNumMark / this.AxisX.CurrentStep);
					break;
				}
				case Keys.PageDown:
				{
					pos1 = (int) (this.renderContext.m_nNumMark / this.AxisX.CurrentStep);
					break;
				}
				case Keys.Up:
				{
					pos2 = 1;
					break;
				}
				case Keys.Down:
				{
					pos2 = -1;
					break;
				}
			}

			// On horizontal charts Left and Right move the Y axis, and Up and Down move the X
			// axis.
			if (this.renderContext.m_bHorizontal)
			{
				PersistenceHelper.Swap(ref pos1, ref pos2);
			}

			// Each axis raises its own OnUserScroll only when it moves. Keys not listed leave both
			// deltas 0, so nothing happens.
			if (pos1 != 0) 
			{
				this.AxisX.ScrollPosition += pos1;
				this.OnUserScroll(new AxisEventArgs(this.AxisX));
			}
			if (pos2 != 0) 
			{
				this.AxisY.ScrollPosition += pos2;
				this.OnUserScroll(new AxisEventArgs(this.AxisY));
			}
		}
		
		/// <summary>
		/// Highlighting gets the key-up after the base handlers, whether or not they set Handled.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (extensionCollection != null && extensionCollection.InvokeOnExtensions(ExtensionKind.Keyboard, IKeyboardXMethod.KeyUp, new object[] { e }))
			{
				return;
			}
			base.OnKeyUp(e);
			if (highlightAttributes.IsHighlighting)
			{
                highlightAttributes.HandleKey(false, e, chartContext);
			}
		}
		
		/// <summary>
		/// Saves only when AutoSave is on, the control is not disposing and settings are Dirty.
		/// WinForms also destroys the handle when it recreates it, and that saves too.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			if (this.personalizeAttributes.AutoSave && !this.Disposing && this.Dirty)
			{
				this.personalizeAttributes.Save();
			}
			base.OnHandleDestroyed(e);
		}
		
		/// <summary>
		/// Marks the frame as sized and requests a Layout, which the next OnPaint carries out.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			this.frame.HasSize = true;
			base.OnResize(e);
			this.InvalidateComponents(RepaintFlags.Layout);
		}

		/// <summary>
		/// Paints nothing while serializing. A pending Layout runs RecalcLayoutPass first, with the
		/// pre-layout pass only when the PreLayout bit is set, and then the frame paints every bar
		/// over the client area.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (this.IsSerializing)
            {
				return;
			}
			IGraphicsEx graphics = new GraphicsEx(e.Graphics);
			Rectangle clientRect = this.ClientRectangle;
			if ((this.renderContext.m_pendingUpdates & RepaintFlags.Layout) != 0)
			{
				this.RecalcLayoutPass(graphics, (this.renderContext.m_pendingUpdates & RepaintFlags.PreLayout) == RepaintFlags.PreLayout);
			}
			this.frame.Paint(graphics, ref clientRect, PaintBar.All); 
		}
		
		private void HandleParentBackColorChanged(object sender, System.EventArgs e)
		{
			this.Invalidate();
		}

		/// <summary>
		/// Subscribes to the new parent's BackColorChanged so that DefaultPageColor changes cause
		/// repaints. The handler is created once and reused, so the same instance can be removed
		/// when the parent is cleared. A SecurityException is swallowed, and the steps already done
		/// before it stay in place.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			try
			{
				if (this.Parent != null)
				{
					if (this.backColorChangedHandler == null)
					{
						this.backColorChangedHandler = new System.EventHandler(this.HandleParentBackColorChanged);
					}
					this.Parent.BackColorChanged += this.backColorChangedHandler;
					this.backColorSource = this.Parent;
				}
				else if (this.backColorSource != null)
				{
					this.backColorSource.BackColorChanged -= this.backColorChangedHandler;
					this.backColorSource = null;
				}
				this.Invalidate();
			}
			catch (SecurityException)
			{
			}
		}

		/// <summary>
		/// Runs once per control, guarded by the Restored flag, and never in design mode. The
		/// current settings become the default only when restore is enabled and nothing can be
		/// restored yet. The flag is set even when SetAsDefault is skipped.
		/// </summary>
		internal void SaveDefaultPersonalization()
		{
			if (this.DesignMode)
			{
				return;
			}
			if ((this.stateFlags & ChartState.Restored) != 0)
			{
				return;
			}
			if (!this.personalizeAttributes.CanRestore && this.personalizeAttributes.EnableRestore)
			{
				this.personalizeAttributes.SetAsDefault();
			}
			this.stateFlags |= ChartState.Restored;
		}

		/// <summary>
		/// Clears only the LayoutPending bit, and every other state flag is kept.
		/// </summary>
		internal void ClearStateFlags()
		{
			this.stateFlags &= ~ChartState.LayoutPending;
		}	
		
		public override string ToString()
		{
			return this.Name;
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] 
		[Browsable(false)]
		public Size ExportImageSize
		{
			get { return this.exportImageSize; }
			set { this.exportImageSize = value; }
		}

		public void Export(FileFormat format, System.IO.Stream stream)
		{
			this.ExportToStream(format, stream);
		}

		/// <summary>
		/// Copies the chart to the clipboard, with the copy flag so the data stays after the
		/// application exits. The bitmap is disposed once placed. Text is written as UTF-16
		/// little-endian without a byte-order mark and then decoded back to a string. Any other
		/// format throws InvalidEnumArgumentException.
		/// </summary>
		public void Export(FileFormat format)
		{
			Stream stream;
			Metafile metafile;
			FileFormat fileFormat = format;
			switch (fileFormat)
			{
				case FileFormat.Bitmap:
				{
					Bitmap image = this.CreateBitmap(null);
					Clipboard.SetDataObject(new DataObject(DataFormats.Bitmap, image), true);
					image.Dispose();
					break;
				}
				
				case FileFormat.Metafile:
				{
					metafile = this.CreateMetafile(null);
					PersistenceHelper.SetClipboardData(this, 14, metafile.GetHenhmetafile());
					break;
				}
				
				case FileFormat.Text:
				{
					stream = new MemoryStream();
					this.WriteText(stream, new UnicodeEncoding( false, false ) );
					char[] chars = Encoding.Unicode.GetChars((stream as MemoryStream).GetBuffer());
					StringBuilder builder = new StringBuilder(chars.Length);
					builder.Append(chars);
					Clipboard.SetDataObject(new DataObject(DataFormats.UnicodeText, builder.ToString()), true);
					stream.Close();
					break;
				}
				
				default:
				{
					throw new InvalidEnumArgumentException(string.Format(this.Culture, "Format not supported for the Clipboard ({0})", new object[] { format.ToString() }));
				}
			}
		}

		// Summary:
		//     Gets the HitTestEventArgs for the specified coordinates relative to the
		//     Chart's origin.
		//
		// Parameters:
		//   x:
		//     The x relative to the Chart.
		//
		//   y:
		//     The y relative to the Chart.
		//     
		//   absoluteLocation:
		//     Whether the x and y is relative to the Topleft (Client Origin) Point of the Chart Control. Default value is false
		//
		// Returns:
		//     WinForms.point at the given coordinates
		public HitTestEventArgs HitTest(int x, int y, bool absoluteLocation)
		{
			// With absoluteLocation, the point is moved into the coordinates of the child control
			// under it. Example: a child at Left 10, Top 20 turns (15, 30) into (5, 10). When
			// there is no child, or a SecurityException occurs, the container stays null and the
			// coordinates are unchanged.
			Control localContainer =null;
            if (absoluteLocation)
            {
                var localPoint = new Point(x,y);
                try
                {
                    localContainer = this.GetChildAtPoint(localPoint); 
                }
                catch (SecurityException){}
                if (localContainer != null)
                {
                    x -= localContainer.Left;
                    y -= localContainer.Top;
                }
            }
            else
            {
                localContainer = chartContext;
            }
		    // Builds a single left-click event with coordinates relative to the container.
		    var e1 = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
		    DockBarControl barControl = localContainer as DockBarControl;
		    IHitTest hitTest;
		    // A DockBarControl is hit-tested through its bar. Every other case, including a null
		    // container, tests chartContext.
		    if (barControl != null)
		    {
		        hitTest = barControl.GetBar();
		    }
		    else
		    {
		        hitTest = chartContext;
		    }
		    var hitTestElement = hitTest.HitTest(x, y);
		    return new HitTestEventArgs(e1, localContainer, hitTestElement);
		}
        
		// Summary:
		//     Gets the HitTestEventArgs for the specified coordinates relative to the
		//     Chart's origin.
		//
		// Parameters:
		//   x:
		//     The x relative to the Chart.
		//
		//   y:
		//     The y relative to the Chart.
		//
		// Returns:
		//     WinForms.point at the given coordinates
		public HitTestEventArgs HitTest(int x, int y)
		{
		    return this.HitTest(x,y,false);
		}
		
		/// <summary>
		/// Recomputes the chart bounds at once through ResetChartBounds.
		/// </summary>
		public void UpdateSizeNow()
		{
            this.ResetChartBounds();
		}
	}
}
