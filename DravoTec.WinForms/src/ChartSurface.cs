/*
 * Paints a chart into a WinForms control and turns mouse input into actions on the chart elements
 * found by hit testing. OnPaint either redraws through the chart's frame and scale information or
 * reuses a cached bitmap, and then draws the credit bubble on top. Mouse down hit-tests and lets
 * extensions and chart handlers consume the event. It stores the target in hitElement and may
 * start a drag track, which mouse move feeds and mouse up ends. The surface is also the fallback
 * hit target and its own track object: zoom rectangles and crosshair lines are XOR-drawn between
 * BeginMouseTrack, MouseTracking and EndMouseTrack, with zoomingXY holding the active mode.
 * Highlight changes from the chart's highlight manager invalidate the cached image, and the
 * surface also supplies tooltips, context menus and settings tab pages.
 */
using DravoTec.WinForms.Internal;
namespace DravoTec.WinForms {
    /// <summary>
    /// HitTestAt returns this instance whenever no chart element is hit, so the IUIObject members
    /// below define how empty chart area behaves. The IUIObjectTrack members define what a drag
    /// started there does.
    /// </summary>
    internal sealed class ChartSurface : System.Windows.Forms.Control, DravoTec.WinForms.Internal.IHitTest, DravoTec.WinForms.Internal.Highlight.IHighlightSource, ITabPageProvider, IInteractiveToolBar, DravoTec.WinForms.Internal.IUIObjectTrack {
        #region Private Data
        private Chart chart;
        /// <summary>
        /// Refers to the same Chart object as the chart field, seen through IAmbient; the
        /// constructor assigns both from one argument.
        /// </summary>
        private DravoTec.WinForms.Internal.IAmbient ambient;
        /// <summary>
        /// Taken once from ambient.ScaleInfo. Painting reads and clears its m_pendingUpdates flags,
        /// so it has to be the instance the chart itself updates.
        /// </summary>
        private DravoTec.WinForms.Internal.ScaleInfoBase scaleInfo;
        /// <summary>
        /// Client rectangle reduced by the border when the frame has no full border; recomputed on
        /// every resize and returned by the DisplayRectangle override.
        /// </summary>
        private System.Drawing.Rectangle displayRectangle;
        /// <summary>
        /// Written as an out value by every HitTestAt call; the HitType property reports it when no
        /// track mode overrides it.
        /// </summary>
        private HitType hitType;
        /// <summary>
        /// Target chosen at mouse down and kept until mouse up clears it; the click and
        /// double-click handlers pass it to the chart.
        /// </summary>
        private DravoTec.WinForms.Internal.IUIObject hitElement;
        /// <summary>
        /// Non-null while a drag track is running; it blocks new mouse downs, receives all mouse
        /// moves, and suppresses tooltips and mouse-leave handling.
        /// </summary>
        private DravoTec.WinForms.Internal.IUIObjectTrack zoomingTrack;
        private BarToolTipManager toolTip;
        /// <summary>
        /// Set when an extension consumed a mouse move. While it is set, HitTestText returns null
        /// and hover is ignored; the next unhandled move, a mouse up or ResetTracking clears it.
        /// </summary>
        private bool page2;
        /// <summary>
        /// Mode of the surface's own track: Zoom draws a dashed rectangle and Split draws crosshair
        /// lines. It is None when no such track is active.
        /// </summary>
        private TrackMode zoomingXY;
        /// <summary>
        /// Zoom rectangle in client coordinates, centred on zoomingStart and clipped to the chart
        /// area by MouseTracking.
        /// </summary>
        private System.Drawing.Rectangle zoomingRect;
        private System.Drawing.Point zoomingStart;
        /// <summary>
        /// Last tracked mouse point. It stays Point.Empty until the first move, so DrawTracking
        /// draws no crosshair before then.
        /// </summary>
        private System.Drawing.Point zoomingEnd;
        /// <summary>
        /// Non-null while the credit bubble is shown; OnPaintForeground draws only in that state,
        /// and the next mouse down only dismisses it.
        /// </summary>
        private CreditBubble creditBubble;
        /// <summary>
        /// Pane splitter under the mouse at the last move, found only when pane resizing is
        /// allowed; mouse down uses it instead of the hit element.
        /// </summary>
        private PaneSplitter hoverSplitter;
        /// <summary>
        /// Kept so that the same delegate instance can be removed from the highlight manager.
        /// </summary>
        private DravoTec.WinForms.Internal.Highlight.HighlightEventHandler highlightEventHandler;
        private DravoTec.WinForms.Internal.Highlight.IHighlightManager highlightManager;
        /// <summary>
        /// Window that hosts context menus, created on first use. It is either a zero-size child
        /// window or this control itself.
        /// </summary>
        private System.Windows.Forms.Control menuHost;
        private System.Windows.Forms.Cursor zoomCursor;
        /// <summary>
        /// Used only under the CacheImage chart style; it always matches the client size it was
        /// built for and is rebuilt otherwise.
        /// </summary>
        System.Drawing.Bitmap cachedBitmap;
        #endregion

        #region Public Methods
        public ChartSurface ( Chart chart ) {
            SuspendLayout();

            this.chart = chart;
            ambient = chart;
            scaleInfo = ambient.ScaleInfo;

            //Style for a panel
            SetStyle( System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.Opaque
                | System.Windows.Forms.ControlStyles.StandardClick | System.Windows.Forms.ControlStyles.StandardDoubleClick
                | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |
                System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true );
            // This call runs after the previous one, so OptimizedDoubleBuffer ends up off and the
            // control is not selectable; mouse down moves focus to the chart instead.
            // ShowCreditBubble turns double buffering on while the bubble is visible.
            SetStyle( System.Windows.Forms.ControlStyles.Selectable | System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, false );

            // The surface is passed as both the control and the provider, so the tooltip manager
            // gets its text and on/off state from the IInteractiveToolBar members.
            toolTip = new BarToolTipManager ( this, this, 2000, 30000 );


            highlightManager = chart.Highlight;
            // Needs highlightManager assigned first, because the subscription is made on it.
            InstallInputSink(true);

            // The cursor is loaded from an embedded resource located relative to the ChartSurface
            // type.
            zoomCursor = new System.Windows.Forms.Cursor( typeof( ChartSurface ), "Res.ZoomCursor.ico" );

            ResumeLayout();
        }
        /// <summary>
        /// The tooltip manager is released only on explicit disposal, while the cached bitmap and
        /// zoom cursor are released on both paths.
        /// </summary>
        protected override void Dispose ( bool disposing ) {
            if ( disposing ) {
                toolTip.Dispose();
            }
            if ( cachedBitmap != null ) {
                this.cachedBitmap.Dispose();
                this.cachedBitmap = null;
            }
            zoomCursor.Dispose();
            base.Dispose( disposing );
        }

        /// <summary>
        /// Hit-tests the point and answers only for elements that implement IHighlightObject,
        /// handing them their own hit-test ContextData; any other element gives false.
        /// </summary>
        bool DravoTec.WinForms.Internal.Highlight.IHighlightSource.IsHighlight( Chart chart, System.Drawing.Point point, DravoTec.WinForms.Internal.Highlight.HighlightEventArgs e ) {
            DravoTec.WinForms.Internal.IUIObject obj = this.HitTestAt( point.X, point.Y );

            if ( obj is DravoTec.WinForms.Internal.Highlight.IHighlightObject ) {
                return ( (DravoTec.WinForms.Internal.Highlight.IHighlightObject)obj ).IsHighlight( this.chart, ( (DravoTec.WinForms.Internal.IHitTestElement)obj ).ContextData, e );
            }

            return false;
        }

        void DravoTec.WinForms.Internal.Highlight.IHighlightSource.ResetMouse() {
            ResetMouseEventArgs();
        }

        /// <summary>
        /// With true it subscribes, creating the delegate only once; with false it unsubscribes
        /// that same delegate and drops it so a later install creates a new one.
        /// </summary>
        private void InstallInputSink( bool addTo ) {
            if ( addTo ) {
                if ( highlightEventHandler == null ) {
                    highlightEventHandler = new DravoTec.WinForms.Internal.Highlight.HighlightEventHandler( this.OnHighlightChanged );
                }

                highlightManager.Highlighted += highlightEventHandler;
            } else {
                highlightManager.Highlighted -= highlightEventHandler;
                highlightEventHandler = null;
            }

        }

        private void OnHighlightChanged( object sender, DravoTec.WinForms.Internal.Highlight.HighlightEventArgs e ) {
            // Notifications in Transition mode are skipped. Any other mode marks the cached image
            // invalid, so the next paint rebuilds it.
            if ( ( e.Mode & HighlightModes.Transition ) != 0 ) {
                return;
            }

            this.PaintUpdated();
        }

        /// <summary>
        /// Supplies tooltip text for a point. The hit element's own tooltip string is offered to
        /// chart.OnGetTip, which may replace it. While an extension owns the mouse, null is
        /// returned.
        /// </summary>
        string IInteractiveToolBar.HitTestText( System.Drawing.Point pt ) {
            if ( page2 ) {
                return null;
            }

            DravoTec.WinForms.Internal.IUIObject obj = HitTestAt( pt.X, pt.Y );
            string defaultTip = obj.GetString( DravoTec.WinForms.Internal.UIString.ToolTip );
            GetTipEventArgs args = new GetTipEventArgs( obj, defaultTip );

            chart.OnGetTip( args );
            return args.Text;
        }

        bool IInteractiveToolBar.HasToolTips() {
            // Tooltips are off while a drag track is in progress, even when the chart enables
            // them.
            return chart.ToolTips && ( null == zoomingTrack );
        }

        /// <summary>
        /// A SecurityException from the tooltip manager is swallowed, so under restricted
        /// permissions no text appears and no error surfaces; the next two methods do the same.
        /// </summary>
        internal void SetStatusText( string text ) {
            try {
                toolTip.ShowText( text );
            } catch ( System.Security.SecurityException ) {
            }
        }

        internal void ResetHover() {
            try {
                toolTip.HideTip();
            } catch ( System.Security.SecurityException ) {
            }
        }

        internal void ShowHoverText( string text ) {
            try {
                toolTip.SetStaticText( text );
            } catch ( System.Security.SecurityException ) {
            }
        }

        /// <summary>
        /// With CacheImage set, the bitmap is reused when cacheInvalid is clear and its size equals
        /// the client size. For example, a 400x300 bitmap with a 400x300 client is simply blitted,
        /// but after a resize to 500x300 it is rebuilt. Without the style, the chart paints
        /// straight onto the paint Graphics.
        /// </summary>
        protected override void OnPaint( System.Windows.Forms.PaintEventArgs e ) {
            // Nothing is drawn while the chart is serializing.
            if ( chart.IsSerializing ) {
                return;
            }
            System.Drawing.Rectangle r = this.ClientRectangle;
            // A zero-sized client area returns early, so no zero-sized bitmap is ever constructed.
            if ( r.Width == 0 || r.Height == 0 )
                return;

            bool cacheImage = chart.HasChartStyle( ChartStyles.CacheImage );
            DravoTec.WinForms.Internal.IGraphicsEx bitmapGraphicsEx;

            if ( cacheImage ) {
                if ( this.cachedBitmap != null ) {
                    // Both conditions must hold for reuse. A pending cacheInvalid or a size change
                    // falls through to disposal and rebuild.
                    if ( ( this.scaleInfo.m_pendingUpdates & DravoTec.WinForms.Internal.RepaintFlags.cacheInvalid ) == 0
                        && this.cachedBitmap.Width == r.Width && this.cachedBitmap.Height == r.Height ) {
                        //real onpaint should only draw the bitmap
                        e.Graphics.DrawImage( cachedBitmap, r.Location );
                        // The foreground is drawn after the blit, so it is never stored in the
                        // bitmap.
                        this.OnPaintForeground( e.Graphics );
                        return;
                    }

                    // discard cache
                    this.cachedBitmap.Dispose();
                }

                // The bitmap is sized to the current client area. A cached bitmap whose size no
                // longer matches the client area is rebuilt even when cacheInvalid is not set.
                this.cachedBitmap = new System.Drawing.Bitmap( r.Width, r.Height );

                // On this path the chart renders into the bitmap. The non-cached path instead
                // wraps the control's own Graphics with false as the second argument.
                System.Drawing.Graphics bitmapGraphics = System.Drawing.Graphics.FromImage( this.cachedBitmap );
                bitmapGraphicsEx = new DravoTec.WinForms.Internal.GraphicsEx( bitmapGraphics );
            } else {
                bitmapGraphicsEx = new DravoTec.WinForms.Internal.GraphicsEx( e.Graphics, false );
            }

            // PaintInClient may shrink r to the area left inside the frame. The scale update uses
            // that reduced rectangle; the final blit uses the client origin.
            DravoTec.WinForms.Internal.PaintBar paintBar = chart.Frame.PaintInClient( bitmapGraphicsEx, ref r, DravoTec.WinForms.Internal.PaintBar.All );
            // Layout is recomputed from the rectangle left inside the frame before the chart
            // paints.
            ambient.UpdateScaleInfo( bitmapGraphicsEx, false, r );
            // Axis and border painting are always added to whatever parts the frame returned.
            paintBar |= DravoTec.WinForms.Internal.PaintBar.PaintAxis | DravoTec.WinForms.Internal.PaintBar.PaintBorder;
            chart.BeginPaintBar( paintBar, bitmapGraphicsEx );

            if ( cacheImage ) {
                // The bitmap is blitted only after the chart has finished rendering into it.
                e.Graphics.DrawImage( cachedBitmap, this.ClientRectangle.Location );
            }

            // cacheInvalid is cleared after every full paint, so only a later request that sets it
            // forces another rebuild.
            this.scaleInfo.m_pendingUpdates &= ~DravoTec.WinForms.Internal.RepaintFlags.cacheInvalid;
            // The credit bubble and watermark go straight onto the screen Graphics, so showing or
            // hiding the bubble never requires rebuilding the cache.
            this.OnPaintForeground( e.Graphics );

            bitmapGraphicsEx.Dispose();
        }

        /// <summary>
        /// Recomputes displayRectangle and then tells the chart its components need a resize
        /// repaint.
        /// </summary>
        protected override void OnResize( System.EventArgs e ) {
            base.OnResize( e );

            displayRectangle = this.ClientRectangle;

            DravoTec.WinForms.Internal.IFrame frame = chart.Frame;
            if ( !frame.FullBorder ) {
                DravoTec.WinForms.Internal.IAdornment border = frame.Border;
                if ( null != border ) {
                    // The copy r is passed only to satisfy the second ref argument; only
                    // displayRectangle keeps the adjusted bounds.
                    System.Drawing.Rectangle r = displayRectangle;
                    border.RecalcLayout( DravoTec.WinForms.Internal.AdornmentItem.Full, ref displayRectangle, ref r, 0 );
                }
            }

            chart.InvalidateComponents( DravoTec.WinForms.Internal.RepaintFlags.resizeControl );
        }

        /// <summary>
        /// Marks the cached image invalid through the chart's component invalidation.
        /// </summary>
        void PaintUpdated() {
            chart.InvalidateComponents( DravoTec.WinForms.Internal.RepaintFlags.cacheInvalid );
        }

        /// <summary>
        /// Builds a new MarkerPainter on every call and stores the hit type in hitType as a side
        /// effect. It never returns null, because a miss yields this surface.
        /// </summary>
        public DravoTec.WinForms.Internal.IUIObject HitTestAt( int x, int y ) {
            MarkerPainter hitDetectionUtility = new MarkerPainter( this.chart, true, true );
            DravoTec.WinForms.Internal.IUIObject element = hitDetectionUtility.HitTest( x, y, out hitType );
            if ( element == null ) {
                element = this;
            }

            return element;
        }

        DravoTec.WinForms.Internal.IHitTestElement DravoTec.WinForms.Internal.IHitTest.HitTest( int x, int y ) {
            return this.HitTestAt( x, y );
        }

        /// <summary>
        /// Draws the watermark at 0.4 and then the bubble, and does so only while the credit bubble
        /// exists.
        /// </summary>
        private void OnPaintForeground( System.Drawing.Graphics graphics ) {
            if ( null != this.creditBubble ) {
                MarkerPainter.DrawWatermark( new DravoTec.WinForms.Internal.GraphicsEx( graphics ), this.chart, 0.4f );
                this.creditBubble.Draw( graphics );
            }
        }

        /// <summary>
        /// Returns true when mouse-down handling should continue. A visible bubble is hidden and
        /// processing continues. A credit click shows the bubble and stops processing. Any other
        /// click continues.
        /// </summary>
        private bool HandleCreditClick( System.Windows.Forms.MouseEventArgs e ) {
            if ( creditBubble != null ) {
                HideCreditBubble();
                return true;
            }
            if ( PersistenceHelper.IsCreditClick( e ) ) {
                ShowCreditBubble();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Double buffering is switched on for as long as the bubble is shown; Invalidate schedules
        /// the repaint that draws it.
        /// </summary>
        private void ShowCreditBubble() {
            SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);

            creditBubble = new CreditBubble(this, ambient, 2, 30000);

            Invalidate();
        }

        private void HideCreditBubble() {
            creditBubble.Dispose();
            // Double buffering is restored from the chart's DoubleBuffer extra style, and Refresh
            // repaints at once so the bubble disappears immediately.
            SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, ( chart.ExtraStyle & ChartStyles.DoubleBuffer ) != 0 );
            creditBubble = null;
            Refresh();
        }

        /// <summary>
        /// Clears the cursor, extension ownership, the track mode and the active track, leaving the
        /// surface ready for a new drag.
        /// </summary>
        internal void ResetTracking() {
            ResetMouseCursor();
            page2 = false;
            zoomingXY = TrackMode.None;
            zoomingTrack = null;
        }

        internal DravoTec.WinForms.Internal.IUIObject CurrentTarget() {
            return ( hitElement != null ) ? hitElement : this;
        }

        /// <summary>
        /// Steps run in this order: license prompt, an ignore while a track runs, chart focus, the
        /// credit bubble, extensions, the chart's own handler, highlight-lock clearing, the
        /// splitter override, and finally the start of a track for a single left click only.
        /// </summary>
        protected override void OnMouseDown( System.Windows.Forms.MouseEventArgs e ) {
            base.OnMouseDown( e );

            // When this returns true, the registration prompt replaces all remaining handling.
            if ( chart.License.b() ) {
                LogoAdornment.ShowRegistrationPrompt( chart );
                return;
            }

            // A second button pressed during a drag does not start another track.
            if ( zoomingTrack != null )
                return;

            chart.Focus();

            if ( !this.HandleCreditClick( e ) )
                return;

            if ( chart.ShouldSerializeExtensions() ) {
                ExtensionCollection extensionCollection = chart.Extensions;
                object[] args = new object[] { e };
                if ( extensionCollection.InvokeOnExtensions( ExtensionKind.Mouse, DravoTec.WinForms.Internal.IMouseXMethod.MouseDown, args ) ) {
                    return;
                }
            }

            DravoTec.WinForms.Internal.IUIObject hit = HitTestAt( e.X, e.Y );
            HitTestEventArgs tEA = new HitTestEventArgs( e, this, hit );
            // The click count is read from the original event before the chart handler runs.
            int clicks = PersistenceHelper.GetClicks( e );
            chart.OnMouseDown( tEA );

            if ( tEA.Handled )
                return;

            chart.ClearHighlightLock( false );

            // A splitter under the mouse takes precedence over whatever element the hit test
            // found.
            if ( hoverSplitter != null ) {
                hit = hoverSplitter;
            }

            hitElement = hit;
            zoomingTrack = null;

            // Other buttons and multi-clicks still record hitElement, so mouse up can, for
            // example, open a context menu on right release.
            if ( e.Button != System.Windows.Forms.MouseButtons.Left || clicks != 1 )
                return;

            if ( chart.Zoom || chart.Crosshairs ) {
                // When zoom or crosshairs are on and the hit element will not track, the surface
                // itself becomes the target and the highlight is cleared. The surface tracks
                // inside the chart area when zooming, or anywhere when crosshairs are enabled.
                if ( !hit.MouseTrack( e.X, e.Y ) ) {
                    highlightManager.ClearHighlight( null );
                    hitElement = this;
                }
            }

            // An element that returns true from MouseTrack is cast to IUIObjectTrack. Its
            // BeginMouseTrack direction picks the cursor; the surface returns None and sets the
            // zoom cursor itself.
            if ( hitElement.MouseTrack( e.X, e.Y ) ) {
                zoomingTrack = (DravoTec.WinForms.Internal.IUIObjectTrack)hitElement;
                SetTrackCursor( zoomingTrack.BeginMouseTrack( e.X, e.Y ) );
            }
        }

        protected override void OnMouseUp( System.Windows.Forms.MouseEventArgs e ) {
            base.OnMouseUp( e );

            // During a track, a release of any button other than left is ignored so the drag
            // continues.
            if ( zoomingTrack != null && e.Button != System.Windows.Forms.MouseButtons.Left )
                return;

            if ( chart.ShouldSerializeExtensions() ) {
                ExtensionCollection extensionCollection = chart.Extensions;
                object[] args = new object[] { e };
                if ( extensionCollection.InvokeOnExtensions( ExtensionKind.Mouse, DravoTec.WinForms.Internal.IMouseXMethod.MouseUp, args ) ) {
                    return;
                }
            }

            page2 = false;
            HitTestEventArgs hargs = new HitTestEventArgs( e, this, hitElement );
            chart.OnMouseUp( hargs );

            // A handled event, or a mouse down that returned before assigning a target, ends
            // processing here with hitElement unchanged.
            if ( hargs.Handled || hitElement == null )
                return;

            if ( e.Button == System.Windows.Forms.MouseButtons.Left && highlightManager != null ) {
                highlightManager.ClearHighlight( null );
                highlightManager.Ignore( this );
            }

            // Right release opens the context menu for the element. Left release during a track
            // ends it. Otherwise, when the chart has links, a clicked element carrying UserInfo is
            // passed to chart.OnProcessUrl.
            if ( e.Button == System.Windows.Forms.MouseButtons.Right ) {
                ShowContextMenu( new System.Drawing.Point( e.X, e.Y ), hitElement, false );
            } else if ( zoomingTrack != null ) {
                zoomingTrack.EndMouseTrack( e.X, e.Y );
                ResetMouseCursor();
                zoomingTrack = null;
            } else if ( ( (DravoTec.WinForms.Internal.ILinkHost)ambient ).HasUrls ) {
                object url = hitElement.GetValue( DravoTec.WinForms.Internal.UIValue.UserInfo );
                if ( url != null ) {
                    chart.OnProcessUrl( hitElement );
                }
            }

            // release element
            hitElement = null;
        }

        /// <summary>
        /// Steps run in this order: extensions, the chart handler, the active track, the tooltip
        /// manager, highlight tracking, splitter detection and then the link cursor. Each step can
        /// end processing for this move.
        /// </summary>
        protected override void OnMouseMove( System.Windows.Forms.MouseEventArgs e ) {
            base.OnMouseMove( e );

            if ( chart.ShouldSerializeExtensions() ) {
                ExtensionCollection extensionCollection = chart.Extensions;
                object[] args = new object[] { e };
                if ( extensionCollection.InvokeOnExtensions( ExtensionKind.Mouse, DravoTec.WinForms.Internal.IMouseXMethod.MouseMove, args ) ) {
                    // Records that an extension owns the mouse, which suppresses hit-test tooltips
                    // and hover handling.
                    page2 = true;
                    return;
                }
            }

            page2 = false;
            // The active track, which may be null, is reported as the hit object instead of a
            // fresh hit test.
            HitTestEventArgs hargs = new HitTestEventArgs( e, this, zoomingTrack );
            chart.OnMouseMove( hargs );

            if ( hargs.Handled )
                return;

            // During a track every move goes only to the track; highlights and cursors are not
            // updated.
            if ( zoomingTrack != null ) {
                zoomingTrack.MouseTracking( e.X, e.Y );
                return;
            }

            // When ClearAll reports true, highlight, splitter and link-cursor handling are skipped
            // for this move.
            if ( toolTip.ClearAll() )
                return;

            if ( highlightManager != null ) {
                highlightManager.OnMouseMove( e.X, e.Y, this );
            }

            // track cursors according to the panes
            if ( chart.IsChangeAllowed( AllowChanges.ResizePanes ) ) {
                // Resetting the cursor before querying means that leaving a splitter restores the
                // default cursor.
                if ( hoverSplitter != null ) {
                    ResetMouseCursor();
                }

                hoverSplitter = chart.Panes.SplitterAt( e.X, e.Y );

                if ( hoverSplitter != null ) {
                    ResetPaneResizeCursor();
                    return;
                }
            }

            // The hand cursor is considered only when the chart has links at all.
            if ( !( (DravoTec.WinForms.Internal.ILinkHost)ambient ).HasUrls )
                return;

            DravoTec.WinForms.Internal.IUIObject sender = HitTestAt( e.X, e.Y );
            DravoTec.WinForms.Internal.ILink url = null;

            if ( sender != this ) {
                url = sender.GetValue( DravoTec.WinForms.Internal.UIValue.UserInfo ) as DravoTec.WinForms.Internal.ILink;
                // A link whose FinalUrl is null is treated as no link, so the default cursor is
                // shown.
                if ( url != null && url.FinalUrl == null ) {
                    url = null;
                }
            }

            if ( url == null ) {
                ResetMouseCursor();
            } else {
                ResetUrlCursor();
            }
        }

        /// <summary>
        /// WinForms raises MouseClick before MouseUp, so hitElement still holds the mouse-down
        /// target here.
        /// </summary>
        protected override void OnMouseClick( System.Windows.Forms.MouseEventArgs e ) {
            base.OnMouseClick( e );
            this.chart.OnMouseClick( new HitTestEventArgs( e, this, hitElement ) );
        }

        protected override void OnMouseDoubleClick( System.Windows.Forms.MouseEventArgs e ) {
            base.OnMouseDoubleClick( e );
            this.chart.OnMouseDoubleClick( new HitTestEventArgs( e, this, hitElement ) );
        }

        /// <summary>
        /// An active surface track overrides the stored hit type: Split reports HSplit and Zoom
        /// reports RectSplit.
        /// </summary>
        HitType DravoTec.WinForms.Internal.IHitTestElement.HitType {
            get {
                if ( zoomingXY == TrackMode.Split ) {
                    return HitType.HSplit;
                } else if ( zoomingXY == TrackMode.Zoom ) {
                    return HitType.RectSplit;
                }
                return hitType;
            }
        }

        object DravoTec.WinForms.Internal.IHitTestElement.ContextData {
            get {
                return null;
            }
        }

        /// <summary>
        /// EditTitle is enabled only when title changes are allowed, and then only when there are
        /// no titles or the first title is not rich text. For example, if changes are allowed and
        /// the chart has one rich-text title, it is disabled. The returned menu identifier is
        /// fixed; ShowContextMenu treats -1 as no menu.
        /// </summary>
        int DravoTec.WinForms.Internal.IUIObject.GetCommandMenu() {
            DravoTec.WinForms.Internal.ICommand command = ambient.GetCommand(CommandId.EditTitle);
            command.Enabled = this.chart.IsChangeAllowed(AllowChanges.Titles)? this.chart.Titles.Count != 0 ? !this.chart.Titles[0].RichText : true : false;

            return 34;
        }

        void DravoTec.WinForms.Internal.IUIObject.OnCommandEvent( object s, DravoTec.WinForms.Internal.CommandsEventArgs e, ref bool handled) {
        }

        string DravoTec.WinForms.Internal.IUIObject.GetString( DravoTec.WinForms.Internal.UIString uiString ) {
            return string.Empty;
        }

        /// <summary>
        /// Only BackColor, taken from the chart, and ForeColor, which is black, have values. Every
        /// other query yields null, so empty chart area carries no UserInfo link.
        /// </summary>
        object DravoTec.WinForms.Internal.IUIObject.GetValue( DravoTec.WinForms.Internal.UIValue uiValue ) {
            switch ( uiValue ) {
                case DravoTec.WinForms.Internal.UIValue.BackColor:
                    return this.chart.BackColor;
                case DravoTec.WinForms.Internal.UIValue.ForeColor:
                    return System.Drawing.Color.Black;
            }
            return null;
        }

        /// <summary>
        /// With zoom on, tracking starts only inside m_rcChart. Elsewhere the Crosshairs setting
        /// decides, so a click outside the plot with zoom on and crosshairs off returns false.
        /// </summary>
        bool DravoTec.WinForms.Internal.IUIObject.MouseTrack( int x, int y ) {
            if ( chart.Zoom && ambient.ScaleInfo.m_rcChart.Contains( x, y ) ) {
                return true;
            }
            return chart.Crosshairs;
        }

        /// <summary>
        /// Starts with a zero-sized rectangle at the press point. Zoom wins over Split when both
        /// are enabled. The returned None leaves SetTrackCursor with nothing to do, so the zoom
        /// cursor is set here.
        /// </summary>
        DravoTec.WinForms.Internal.UITrackDirection DravoTec.WinForms.Internal.IUIObjectTrack.BeginMouseTrack( int x, int y ) {
            zoomingStart = new System.Drawing.Point( x, y );
            zoomingRect = new System.Drawing.Rectangle( x, y, 0, 0 );

            zoomingXY = chart.Zoom ? TrackMode.Zoom : TrackMode.Split;
            zoomingEnd = System.Drawing.Point.Empty;

            if ( zoomingXY == TrackMode.Zoom ) {
                ResetZoomCursor();
            }

            return DravoTec.WinForms.Internal.UITrackDirection.None;
        }

        /// <summary>
        /// The first TryDrawTracking repeats the previous XOR drawing to erase it; the state is
        /// then updated and drawn again. The rectangle is centred on the start point. For a start
        /// of (100,100) and a mouse at (130,90), the radii are 30 and 10, giving (70,90,60,20).
        /// Holding Shift uses the smaller radius for both, giving (90,90,20,20).
        /// </summary>
        void DravoTec.WinForms.Internal.IUIObjectTrack.MouseTracking( int x, int y ) {
            string text;
            ResetHover();
            TryDrawTracking();

            int radiusX = System.Math.Abs( zoomingStart.X - x );
            int radiusY = System.Math.Abs( zoomingStart.Y - y );

            if ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift ) != 0 ) {
                if ( radiusX < radiusY ) {
                    radiusY = radiusX;
                } else {
                    radiusX = radiusY;
                }
            }

            zoomingRect = new System.Drawing.Rectangle(
                zoomingStart.X - radiusX, zoomingStart.Y - radiusY, radiusX * 2, radiusY * 2 );
            // Clipping to the chart area can leave an empty rectangle, which DrawTracking then
            // skips.
            zoomingRect.Intersect( (System.Drawing.Rectangle)scaleInfo.m_rcChart );

            zoomingEnd = new System.Drawing.Point( x, y );

            TryDrawTracking();

            // Coordinate text is produced only for crosshair tracking with tooltips enabled.
            if ( zoomingXY != TrackMode.Split || !chart.ToolTips ) {
                return;
            }

            // On horizontal charts x and y are swapped before they are converted through AxisX and
            // AxisY.
            if ( scaleInfo.m_bHorizontal ) {
                PersistenceHelper.Swap( ref x, ref y );
            }

            text = string.Format( chart.Culture, "{0}, {1}",
                chart.AxisX.GetValueFormat().FormatNumber( chart.AxisX.PixelToValue( x ) ),
                chart.AxisY.GetValueFormat().FormatNumber( chart.AxisY.PixelToValue( y ) ) );

            // Under GetTipDrag the chart may replace the formatted coordinate text.
            if ( chart.HasChartStyle( ChartStyles.GetTipDrag ) ) {
                GetTipEventArgs tipArgs = new GetTipEventArgs( this, text );
                chart.OnGetTip( tipArgs );

                text = tipArgs.Text;
            }

            // The point tested here is the one passed to the axes, after any swap.
            System.Drawing.Rectangle rebound = this.ClientRectangle;
            if ( rebound.Contains( x, y ) ) {
                SetStatusText( text );
            }
        }

        /// <summary>
        /// A zoom track applies the rectangle's corners and repaints at once through Update. A
        /// crosshair track hides the hover text if tooltips are on and XOR-draws the lines once
        /// more to erase them. The mode then returns to None.
        /// </summary>
        void DravoTec.WinForms.Internal.IUIObjectTrack.EndMouseTrack( int x, int y ) {
            if ( TrackMode.Zoom == zoomingXY ) {
                chart.ApplyZoom( zoomingRect.X, zoomingRect.Y, zoomingRect.Right, zoomingRect.Bottom );
                Update();
            } else if ( TrackMode.Split == zoomingXY ) {
                if ( chart.ToolTips )
                    ResetHover();
                TryDrawTracking();
            }

            zoomingXY = TrackMode.None;
        }

        /// <summary>
        /// Drawing is skipped silently when the reversible-drawing calls raise a SecurityException.
        /// </summary>
        private void TryDrawTracking() {
            try {
                DrawTracking();
            } catch ( System.Security.SecurityException ) {
            }
        }

        /// <summary>
        /// Draws in screen coordinates with ControlPaint's reversible XOR drawing, so drawing the
        /// same state twice restores the screen. Zoom mode draws a dashed frame around a non-empty
        /// rectangle. Split mode draws full-width and full-height lines through zoomingEnd across
        /// m_rcControl, each only when the point lies within that range.
        /// </summary>
        void DrawTracking() {
            if ( TrackMode.Zoom == zoomingXY ) {
                if ( !zoomingRect.IsEmpty ) {
                    System.Drawing.Rectangle rect = this.RectangleToScreen( zoomingRect );
                    System.Windows.Forms.ControlPaint.DrawReversibleFrame( rect, System.Drawing.Color.Transparent, System.Windows.Forms.FrameStyle.Dashed );
                }
                return;
            }

            System.Drawing.Rectangle bounds = this.RectangleToScreen( (System.Drawing.Rectangle)scaleInfo.m_rcControl );

            if ( zoomingEnd.IsEmpty ) {
                return;
            }

            System.Drawing.Point end = this.PointToScreen( zoomingEnd );

            if ( end.Y >= bounds.Y && end.Y <= bounds.Bottom ) {
                System.Windows.Forms.ControlPaint.DrawReversibleLine(
                    new System.Drawing.Point( bounds.Left, end.Y ),
                    new System.Drawing.Point( bounds.Right, end.Y ),
                    System.Drawing.Color.Transparent );
            }

            if ( end.X >= bounds.X && end.X <= bounds.Right ) {
                System.Windows.Forms.ControlPaint.DrawReversibleLine(
                    new System.Drawing.Point( end.X, bounds.Top ),
                    new System.Drawing.Point( end.X, bounds.Bottom ),
                    System.Drawing.Color.Transparent );
            }
        }

        /// <summary>
        /// Fast path for scrolling along the X axis. The legend and data grid are repainted first.
        /// 3D charts, uneven spacing or X data force a full cache invalidation; otherwise the
        /// chart-area layer is shifted by pixels and only the exposed edges are invalidated. A zero
        /// delta does nothing.
        /// </summary>
        internal void PaintScale( int scrollDelta, bool includeAxis, bool minorStep ) {
            if ( scrollDelta == 0 ) {
                return;
            }

            Axis axis = chart.AxisX;

            if ( chart.ShouldSerializeLegendBox() && ( (DravoTec.WinForms.Internal.ILegendItemCollection)axis ).ShowInLegend ) {
                chart.LegendBox.Repaint();
            }

            if ( chart.ShouldSerializeDataGrid() ) {
                chart.DataGrid.Repaint();
            }

            if ( scaleInfo.IsFlag( DravoTec.WinForms.Internal.AttributesFlags.Show3D ) || !scaleInfo.EvenSpacing || scaleInfo.m_bUseXData ) {
                PaintUpdated();
                return;
            }

            try {
                // The XOR overlay is erased before the pixels move and redrawn at the end, so it
                // is not scrolled along with the content.
                if ( zoomingXY != TrackMode.None ) {
                    TryDrawTracking();
                }

                System.Drawing.Rectangle rect = (System.Drawing.Rectangle)scaleInfo.m_rcChart;

                double step;
                if ( minorStep ) {
                    step = System.Math.Abs( axis.MinorStep );
                } else
                    step = 1;

                bool centered = ( scaleInfo.m_dwTypeProp & DravoTec.WinForms.Internal.GalleryProp.Centered ) != 0 && !scaleInfo.m_bUseXData;

                int offset = 0;
                if ( centered ) {
                    offset = scaleInfo.m_xyDist / 2;
                }

                // For example, a delta of 2 with a step of 1 and 15 pixels per unit gives a scroll
                // of -30 pixels.
                int scroll = (int)( -( scrollDelta * step * axis.PixelsPerUnit ) );

                int width;
                if ( centered ) {
                    // Centered galleries span one interval fewer: with m_xyDist 20 and 10 marks,
                    // the width is 180 when centered and 200 otherwise.
                    width = scaleInfo.m_xyDist * ( scaleInfo.m_nNumMark - 1 );
                } else
                    width = scaleInfo.m_xyDist * scaleInfo.m_nNumMark;

                int axisSize;
                if ( includeAxis ) {
                    DravoTec.WinForms.Internal.GraphicsEx gr = new DravoTec.WinForms.Internal.GraphicsEx( CreateGraphics() );
                    axisSize = axis.MeasureSize( scaleInfo, gr );
                    gr.Dispose();
                } else
                    axisSize = 6;

                // Horizontal charts scroll vertically by the opposite amount, with the rectangle
                // widened to the left over the axis.
                if ( scaleInfo.m_bHorizontal ) {
                    rect.X -= axisSize;
                    rect.Width += axisSize;
                    rect.Height -= offset;
                    rect.Y = rect.Bottom - width + 1;
                    PersistenceHelper.ScrollLayer( this, 0, -scroll, rect, PaintLayer.ChartArea );
                } else {
                    rect.Height += axisSize;
                    rect.X += offset + 1;
                    rect.Width = width - 1;
                    PersistenceHelper.ScrollLayer( this, scroll, 0, rect, PaintLayer.ChartArea );

                    System.Drawing.Rectangle invalid = rect;

                    int thickness;
                    if ( ( scaleInfo.m_dwTypeProp & DravoTec.WinForms.Internal.GalleryProp.Marker ) != 0 ) {
                        thickness = chart.AllSeries.Attributes.markerSize;
                    } else
                        thickness = 0;

                    // For centered galleries, strips of marker thickness plus 2 at both ends are
                    // invalidated so that points cut off at the edges are redrawn.
                    if ( centered ) {
                        invalid.X = rect.X - thickness - 1;
                        invalid.Width = thickness + 2;
                        Invalidate( invalid );

                        invalid.X = rect.Right - 1;
                        invalid.Width = thickness + 2;
                        Invalidate( invalid );

                        // protect axis
                        invalid = new System.Drawing.Rectangle(
                            rect.X - thickness - 1, rect.Y - thickness - 1, rect.Width + ( thickness + 1 ) * 2, ( thickness + 1 ) * 2 );
                        Invalidate( invalid );

                        if ( !includeAxis ) {
                            invalid.Y = rect.Bottom;
                            Invalidate( invalid );
                        }
                    }

                    // The axis label areas below the chart, reaching one current step in from each
                    // side, are invalidated so labels are redrawn after the shift.
                    if ( includeAxis ) {
                        invalid.Y = scaleInfo.m_rcChart.bottom + 1;
                        invalid.Height = scaleInfo.m_rcControl.bottom - invalid.Y;
                        int stepPixels = (int)System.Math.Abs( axis.CurrentStep * axis.PixelsPerUnit );

                        invalid.X = scaleInfo.m_rcControl.left;
                        invalid.Width = scaleInfo.m_rcChart.left + stepPixels - invalid.X;
                        Invalidate( invalid );

                        invalid.X = scaleInfo.m_rcChart.right - stepPixels;
                        invalid.Width = scaleInfo.m_rcControl.right - invalid.X;
                        Invalidate( invalid );
                    }
                }

                if ( zoomingXY != TrackMode.None ) {
                    TryDrawTracking();
                }
            } catch ( System.Security.SecurityException ) {
                // If scrolling is refused for security reasons, the code falls back to a full
                // invalidation.
                PaintUpdated();
                return;
            }
        }

        public override System.Drawing.Rectangle DisplayRectangle {
            get {
                return displayRectangle;
            }
        }

        internal void SetControlStyle( System.Windows.Forms.ControlStyles styles, bool value ) {
            SetStyle( styles, value );
        }

        /// <summary>
        /// A direction of None, or any direction without a case here, leaves the cursor unchanged.
        /// </summary>
        private void SetTrackCursor( DravoTec.WinForms.Internal.UITrackDirection direction ) {
            switch ( direction ) {
                case DravoTec.WinForms.Internal.UITrackDirection.Both:
                    this.Cursor = System.Windows.Forms.Cursors.SizeAll;
                    break;
                case DravoTec.WinForms.Internal.UITrackDirection.Vertical:
                    this.Cursor = System.Windows.Forms.Cursors.SizeNS;
                    break;
                case DravoTec.WinForms.Internal.UITrackDirection.Horizontal:
                    this.Cursor = System.Windows.Forms.Cursors.SizeWE;
                    break;
                case DravoTec.WinForms.Internal.UITrackDirection.Splitter:
                    ResetPaneResizeCursor();
                    break;
            }
        }

        void ResetMouseCursor() {
            ResetCursor();
        }

        void ResetUrlCursor() {
            Cursor = System.Windows.Forms.Cursors.Hand;
        }

        /// <summary>
        /// Horizontal charts stack panes the other way, so they use VSplit instead of HSplit.
        /// </summary>
        void ResetPaneResizeCursor() {
            ChartSurface panel = this;

            panel.Cursor = ( scaleInfo.m_bHorizontal ) ?
                System.Windows.Forms.Cursors.VSplit : System.Windows.Forms.Cursors.HSplit;
        }

        void ResetZoomCursor() {
            Cursor = zoomCursor;
        }

        protected override void OnMouseEnter( System.EventArgs e ) {
            base.OnMouseEnter( e );

            // The tooltip manager is rebound to this control each time the mouse enters.
            toolTip.Rebind( this, this );

            if ( highlightManager != null ) {
                highlightManager.OnMouseEnter( this );
            }

            chart.OnMouseEnter( e );
        }

        protected override void OnMouseLeave( System.EventArgs e ) {
            base.OnMouseLeave( e );

            // During a drag, leaving the control keeps the tooltip and highlight state, because
            // the track continues outside.
            if ( null == zoomingTrack ) {
                toolTip.RestartDelay();

                if ( highlightManager != null ) {
                    highlightManager.OnMouseLeave( this );
                }
            }

            chart.OnMouseLeave( e );
        }

        protected override void OnMouseHover( System.EventArgs e ) {
            base.OnMouseHover( e );

            // Hover is ignored while any track runs or while an extension owns the mouse.
            if ( null != zoomingTrack || zoomingXY != TrackMode.None || page2 )
                return;

            highlightManager.OnMouseHover( this, this );
        }

        protected override void OnHandleCreated( System.EventArgs e ) {
            base.OnHandleCreated( e );
            // In design mode the surface is disabled, so it receives no mouse input.
            if ( chart.IsDesignMode ) {
                Enabled = false;
            }

        }

        /// <summary>
        /// Stops the tooltip timer and releases the credit bubble with the handle.
        /// </summary>
        protected override void OnHandleDestroyed( System.EventArgs e ) {
            toolTip.StopTimer();
            if ( creditBubble != null ) {
                creditBubble.Dispose();
                creditBubble = null;
            }
        }

        internal void ShowCrosshairs() {
            chart.ClearHighlightLock( true );
        }

        /// <summary>
        /// A null target means the surface itself. A screen point is converted when toClient is
        /// true. Nothing is shown when context menus are off or the target reports menu -1. The
        /// host window is chosen once: a separate child window when unmanaged code permission is
        /// granted, otherwise this control. Only with a separate host is the highlighted object
        /// shown, and all components are repainted afterwards.
        /// </summary>
        internal void ShowContextMenu( System.Drawing.Point p, DravoTec.WinForms.Internal.IUIObject hits, bool toClient ) {
            if ( hits == null ) {
                hits = this;
            }

            if ( toClient ) {
                p = PointToClient( p );
            }

            if ( !chart.ContextMenus ) {
                return;
            }

            int menu = hits.GetCommandMenu();
            if ( menu == -1 ) {
                return;
            }

            if ( menuHost == null ) {
                if ( chart.CheckUnmanagedCodePermission() ) {
                    CreateMenuHost();
                } else {
                    menuHost = this;
                }
            }

            if ( menuHost != this ) {
                chart.ShowHighlightedObject( hitElement );
            }

            ( (DravoTec.WinForms.Internal.ICommandCollection)chart.Commands ).ShowCommandMenu( null, menu, menuHost, p, null, DravoTec.WinForms.Internal.CommandMenuFlags.ExternalHandler, hits );
            chart.RequestRepaint( DravoTec.WinForms.Internal.RepaintFlags.allComponents );
        }

        /// <summary>
        /// A zero-sized, visible child window created only to host menus.
        /// </summary>
        private void CreateMenuHost() {
            menuHost = new HostMessageWindow( this );
            menuHost.Size = new System.Drawing.Size( 0, 0 );
            Controls.Add( menuHost );
            menuHost.Visible = true;
        }

        /// <summary>
        /// Three pages are built: general, series and axis settings. The resource set must be
        /// ensured before any page resources are loaded.
        /// </summary>
        DravoTec.WinForms.Internal.UI.ChartTabPage[] ITabPageProvider.CreateTabs( DravoTec.WinForms.Internal.UI.SettingsDialog parameter ) {

            DravoTec.WinForms.Internal.UI.ChartTabPage[] cc = new DravoTec.WinForms.Internal.UI.ChartTabPage[3];

            chart.EnsureResourceSet();

            cc[0] = new DravoTec.WinForms.Internal.UI.ChartOptionsPage( chart.LoadResourceSet( "UI.GeneralPage", typeof( DravoTec.WinForms.Internal.UI.ResourceSetOptimized ) ) );
            cc[1] = new DravoTec.WinForms.Internal.UI.SeriesSettingsPanel( chart.LoadResourceSet( "UI.SeriesPage", typeof( DravoTec.WinForms.Internal.UI.ResourceSetOptimized ) ) );
            cc[2] = new DravoTec.WinForms.Internal.UI.AxisSettingsPanel( chart.LoadResourceSet( "UI.AxisPage", typeof( DravoTec.WinForms.Internal.UI.ResourceSetOptimized ) ) );

            return cc;

        }

        /// <summary>
        /// Invalidates the screen area of the point hitKey and marks the cache invalid. With
        /// bForce, a point other than m_nScrollPos is widened by one m_xyDist toward the preceding
        /// position. The first visible point also invalidates the last visible one; for example,
        /// with m_nScrollPos 5 and m_nNumMark 10, point 14 is also invalidated.
        /// </summary>
        internal void PaintGallery( int hitKey, DravoTec.WinForms.Internal.GalleryProp dwProp, bool bForce, bool bNoShow, int thickness ) {
            MarkerPainter hilitecom = new MarkerPainter( chart, false, false );
            hilitecom.m_currentPoint = hitKey;
            hilitecom.m_dwTypeProp = dwProp;

            System.Drawing.Rectangle absoluteRect;
            hilitecom.Detect( 0, 0, true, out absoluteRect, bNoShow );

            bool show = ( hitKey == scaleInfo.m_nScrollPos );
            if ( !show && bForce ) {
                if ( scaleInfo.m_bHorizontal ) {
                    absoluteRect.Height += scaleInfo.m_xyDist;
                } else {
                    absoluteRect.X -= scaleInfo.m_xyDist;
                    absoluteRect.Width += scaleInfo.m_xyDist;
                }
            }

            if ( thickness != 0 ) {
                absoluteRect.Inflate( thickness, thickness );
            }

            scaleInfo.m_pendingUpdates |= DravoTec.WinForms.Internal.RepaintFlags.cacheInvalid;
            Invalidate( absoluteRect );

            if ( !show || !bForce ) {
                return;
            }

            hilitecom.m_currentPoint = scaleInfo.m_nNumMark + scaleInfo.m_nScrollPos - 1;
            hilitecom.Detect( 0, 0, true, out absoluteRect, bNoShow );

            if ( thickness != 0 ) {
                absoluteRect.Inflate( thickness, thickness );
            }
            Invalidate( absoluteRect );
        }

        #endregion

        /// <summary>
        /// Drag mode of the surface's own track, stored in zoomingXY.
        /// </summary>
        private enum TrackMode {
            None = 0,
            Split = 1,
            Zoom = 2,
        }
    }
}
