/*
 * Resets, restyles and zooms a chart control. ResetState reads a set of ChartAction bits and
 * clears or rebuilds each selected part of the chart's state. The Disposing bit of stateFlags
 * decides whether each part is disposed for good or restored to its defaults. ApplyZoom turns a
 * pixel rectangle into a value range on every axis inside one BeginUpdate/EndUpdate pair. The
 * remaining members set background, border, antialiasing, gallery and style values, then request
 * repaints. MergeRepaintFlags widens repaint flags by fixed rules before adding them to the render
 * context's pending updates.
 */
using DravoTec.WinForms.Internal;
namespace DravoTec.WinForms {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public partial class Chart {

		#region Phenomenon

        /// <summary>
        /// Each ChartAction bit selects one block, and the blocks run in a fixed order. A later
        /// block therefore sees fields that an earlier one set to null: the Labels block skips
        /// seriesAttributes when the SeriesAttributes bit has already dropped it.
        /// </summary>
        private void ResetState( ChartAction actions ) {
			// Read once, so every block below makes the same choice between disposing and
			// reinitialising.
			bool disposing = (this.stateFlags & ChartState.Disposing) != 0;
			if (this.frame != null) {
				// Paired with the decrement at the end of the method, so the frame skips layout
				// while parts are removed; using a counter lets nested calls stack.
				this.frame.IgnoreLayout += 1;
			}
			if ((actions & ChartAction.Data) != 0) {
				// Both fields end up referring to the same new DataValues instance.
				this.dataSnapshot = this.dataValues = new DataValues( this );
			}
			if ((actions & ChartAction.SeriesAttributes) != 0) {
				// The collection is disposed, then cleared and released, so later code finds null
				// rather than a stale collection.
				if (this.seriesAttributes != null) {
					((IDisposable)this.seriesAttributes).Dispose();
					this.seriesAttributes.Clear();
					this.seriesAttributes = null;
				}
				// The flag is added before the PointAttributes test below, so a series reset
				// always resets point attributes too.
				actions |= ChartAction.PointAttributes;
				if (this.globalAttributes != null) {
					// A MultiMask of zero makes HasActiveMultiFlags return false.
					this.globalAttributes.MultiMask = 0;
				}
			}
			if ((actions & ChartAction.PointAttributes) != 0) {
				if (this.pointAttributes != null) {
					((IDisposable)this.pointAttributes).Dispose();
					this.pointAttributes.Clear();
					this.pointAttributes = null;
				}
			}
			if ((actions & ChartAction.ConditionalAttributes) != 0) {
				if (this.conditionalAttributes != null) {
					((IDisposable)this.conditionalAttributes).Dispose();
					this.conditionalAttributes.Clear();
					this.conditionalAttributes = null;
				}
			}
			if ((actions & ChartAction.Axes) != 0) {
				this.panes.Clear();
				this.axesX.Clear();
			}
			if ((actions & (ChartAction.AxisSections | ChartAction.GridLines)) != 0) {
				// The axes are fetched once and shared by both sub-steps, so an axis can lose its
				// sections, its grid lines or both, depending on the bits set.
				Axis[] axes = this.GetAllAxes(true);
				for (int j = 0; j < axes.Length; j++) {
					Axis axis = axes[j];
					if ((actions & ChartAction.AxisSections) != 0) {
						axis.DisposeSections();
					}
					if ((actions & ChartAction.GridLines) != 0) {
						axis.DisposeGridLines();
					}
				}
			}
			if ((actions & ChartAction.Titles) != 0) {
				if (this.titleCollection != null) {
					((IDisposable)this.titleCollection).Dispose();
					this.titleCollection.Clear();
					this.titleCollection = null;
				}
			}
			if ((actions & ChartAction.Labels) != 0) {
				// Only the text of the series attributes is cleared; the attribute objects
				// themselves are kept.
				if (this.seriesAttributes != null) {
					this.seriesAttributes.ClearText();
				}
				Axis[] axes = this.GetAllAxes(true);
				for (int j = 0; j < axes.Length; j++) {
					Axis axis = axes[j];
					axis.ResetLabels();
				}
			}
			if ((actions & ChartAction.Bars) != 0) {
				this.toolBar = null;
				this.secondaryToolBar = null;
				this.dataGrid = null;
				this.legendBox = null;
				// The personalization attributes are disposed only when the whole chart is
				// disposing; otherwise the object is left as it is.
				if (this.personalizeAttributes != null && disposing) {
					this.personalizeAttributes.Dispose();
				}
				this.commandDispatcher = null;
				this.SyncFrameControl( disposing );
			}
			if ((actions & ChartAction.Adornments) != 0) {
				// When disposing, each adornment is disposed and released; otherwise the default
				// border and background are installed again.
				if (disposing) {
					PersistenceHelper.DisposeObject( this.Background );
					this.Background = null;
					PersistenceHelper.DisposeObject( this.Border );
					this.Border = null;
					PersistenceHelper.DisposeObject( this.adornment );
					this.adornment = null;
				} else {
					this.ApplyDefaultBorder();
					this.ApplyDefaultBackground();
				}
			}
			if ((actions & ChartAction.Commands) != 0) {
			    if (this.commands != null) {
					this.commands.Dispose();
					this.commands = null;
				}
				// New commands are built only when not disposing and are handed to any toolbar
				// still referenced. If the Bars bit was also set, both toolbar fields are already
				// null and receive nothing.
				if (!disposing) {
					this.InitializeCommands( false, false, false );
					if (this.toolBar != null) {
						((Internal.IToolBar)this.toolBar).Commands = this.commands;
					}
					if (this.secondaryToolBar != null) {
						((Internal.IToolBar)this.secondaryToolBar).Commands = this.commands;
					}
				}
			}
			// When extensionCollection is null, the Extensions bit has no effect.
			if (this.extensionCollection != null) {
				if ((actions & ChartAction.Extensions) != 0) {
					if (disposing) {
                        // The extensions are copied into an array before ResetAll, so each one can
                        // still be disposed after the collection has been reset.
                        object[] objArray = new object[this.extensionCollection.Count];
                        this.extensionCollection.CopyTo(objArray, 0);
						this.extensionCollection.ResetAll(false);
						foreach (object extension in objArray) {
							IDisposable disposable = extension as IDisposable;
							if (disposable != null) {
								disposable.Dispose();
							}
						}
					} else {
						this.extensionCollection.ResetAll(true);
					}
					// The reference is dropped in both branches.
					this.extensionCollection = null;
				}
			}
			if ((actions & ChartAction.DataSource) != 0) {
				if (disposing) {
					// The settings are disposed only when disposing, but the reference is cleared
					// in either case.
					PersistenceHelper.DisposeObject( this.dataSourceSettings );
				}
				this.dataSourceSettings = null;
			}
			if (this.frame != null) {
				this.frame.IgnoreLayout -= 1;
			}
        }

        /// <summary>
        /// A handler of OnUserZooming can cancel the zoom by setting Handled. Otherwise the
        /// rectangle is normalised and each axis is zoomed to the values under it. EndUpdate
        /// follows, and OnUserZoom is raised last.
        /// </summary>
        internal void ApplyZoom( int x0, int y0, int x1, int y1 ) {
			Axis[] axes;
			int i;
			UserZoomingEventArgs IOe0;
			IOe0 = new UserZoomingEventArgs( x0, y0, x1, y1 );
            OnUserZooming( IOe0 );
			if (IOe0.Handled) {
				return;
			}
			// Horizontal charts swap the roles of x and y, then order each pair larger first;
			// vertical charts order each pair smaller first. Example: horizontal (x0=10, y0=50,
			// x1=30, y1=20) becomes x0=50, x1=20, y0=30, y1=10.
			bool horizontal = this.renderContext.m_bHorizontal;
			if (horizontal) {
				PersistenceHelper.Swap( ref x0, ref y0 );
				PersistenceHelper.Swap( ref x1, ref y1 );
				if (x0 < x1) {
					PersistenceHelper.Swap( ref x0, ref x1 );
				}
				if (y0 < y1) {
					PersistenceHelper.Swap( ref y0, ref y1 );
				}
			} else {
				if (x0 > x1) {
					PersistenceHelper.Swap( ref x0, ref x1 );
				}
				if (y0 > y1) {
					PersistenceHelper.Swap( ref y0, ref y1 );
				}
			}
			BeginUpdate();
			axes = this.GetAllAxes(true);
			for (i = 0; i < axes.Length; i++) {
				Axis a = axes[i];
				// Null entries in the axis array are skipped.
				if (a == null) {
					continue;
				}
				double d0, d1;
				// Y axes take the y pair in reverse order (y1 gives d0), while X axes take the x
				// pair in order.
				if (a.YAxis) {
					d0 = a.PixelToValue( y1 );
					d1 = a.PixelToValue( y0 );
				} else {
					d0 = a.PixelToValue( x0 );
					d1 = a.PixelToValue( x1 );
					// Without X data and without date labels, the range is shrunk inward to whole
					// positions: the start is rounded up and the end rounded down, within a
					// tolerance. For example, 2.3 to 5.8 becomes 3 to 5.
					if (!this.renderContext.m_bUseXData && !a.LabelsFormat.IsDateTime) {
						d0 = GeometryHelper.CeilingWithTolerance( d0 );
						d1 = GeometryHelper.FloorWithTolerance( d1 );
					}
				}
				a.Zoom(d0, d1);
			}
			EndUpdate();
			OnUserZoom( EventArgs.Empty );
        }

        /// <summary>
        /// A set replaces every state bit, including the Disposing bit that ResetState reads.
        /// </summary>
        internal ChartState InternalFlag {
            get {
                return this.stateFlags;
            }
            set {
                this.stateFlags = value;
            }
        }

        /// <summary>
        /// Toggles only the IgnoreBackground bit and leaves the other state bits as they are.
        /// </summary>
        internal bool IgnoreBackground {
            get {
                return (this.stateFlags & ChartState.IgnoreBackground) != 0;
            }
            set {
                if (value) {
                    this.stateFlags |= ChartState.IgnoreBackground;
                    return;
                }
                this.stateFlags &= ~ChartState.IgnoreBackground;
            }
        }

        /// <include file='Defs.doc' path='Defs/Chart/ChartBackground/*' />
        internal void SetBackground( Internal.IAdornment background ) {
			// frame is used without a null check, so it must exist before this is called; Host is
			// assigned only for a non-null background.
			frame.Background = background;
            if ( background != null ) {
                background.Host = this;
            }
			this.InvalidateComponents( (Internal.RepaintFlags)0x102020 );
        }

        /// <include file='Defs.doc' path='Defs/Chart/ChartBorder/*' />
        internal void SetBorder( Internal.IAdornment border ) {
			frame.Border = border;
            if ( border != null ) {
                border.Host = this;
            }
            // Unlike SetBackground, this updates the double-buffer style instead of invalidating
            // components.
            this.UpdateDoubleBufferStyle();
        }

        /// <summary>
        /// Used by ResetState when adornments are reset without disposing.
        /// </summary>
        private void ApplyDefaultBackground() {
			this.SetBackground( new Adornments.GradientBackground( (Adornments.GradientType)1 ) );
        }

        private void ApplyDefaultBorder() {
			this.SetBorder( new Adornments.ImageBorder( (Adornments.ImageBorderType)18 ) );
        }

        /// <summary>
        /// flags is passed by ref, so the caller sees the widened set. The rules run in order and
        /// can cascade: a bit in 0x204000 adds 0x1000, 0x1000 adds 0x2F, and 0x2F overlaps 0xCF, so
        /// 0x10 is added too.
        /// </summary>
        private void MergeRepaintFlags( ref Internal.RepaintFlags flags ) {
		    if ( (flags & (Internal.RepaintFlags)0x2000000) != 0 ) {
			    OnAttributesChanged(System.EventArgs.Empty);
            }
            if ((flags & (Internal.RepaintFlags)0x204000) != 0) {
				flags |= (Internal.RepaintFlags)0x1000;
            }
            if ((flags & (Internal.RepaintFlags)0x1000) != 0) {
				flags |= (Internal.RepaintFlags)0x2F;
            }
            if ((flags & (Internal.RepaintFlags)0xCF) != 0) {
				flags |= (Internal.RepaintFlags)0x10;
            }
			// The flags are OR-ed in, so bits already pending are kept.
			this.renderContext.m_pendingUpdates |= flags;
        }

        /// <summary>
        /// The instance field is tested without a lock. The shared static array is filled once
        /// under a lock on typeof(Chart), and each instance then refers to that same array. Six
        /// GetSubPalettes calls fill the ten slots, each given its own list of positions.
        /// </summary>
        private void InitializePalettes() {
			if (paletteNames == null) {
				lock (typeof(Chart)) {
					if (cachedPaletteNames == null) {
						cachedPaletteNames = new string[10];
						cachedDefaultPalette.GetSubPalettes("Default", cachedPaletteNames, new int[1]);
						cachedDefaultPalette.GetSubPalettes("Schemes", cachedPaletteNames, new int[] { -1, 1, 6, 8 });
						cachedDefaultPalette.GetSubPalettes("Schemes2", cachedPaletteNames, new int[] { -1, 2, 5 });
						cachedDefaultPalette.GetSubPalettes("DravoTec6", cachedPaletteNames, new int[] { -1, -1, 4, 3 });
						cachedDefaultPalette.GetSubPalettes("Schemes3", cachedPaletteNames, new int[] { 7 });
						cachedDefaultPalette.GetSubPalettes("HighContrast", cachedPaletteNames, new int[] { 9 });
					}
					paletteNames = cachedPaletteNames;
				}
			}
        }

        /// <include file='Defs.doc' path='Defs/Chart/ChartSupportCache/*' />
        internal bool HasActiveMultiFlags() {
		    // globalAttributes is read only when seriesAttributes is non-null, so after a
		    // SeriesAttributes reset the result is false.
		    return (this.seriesAttributes != null && (this.globalAttributes.MultiMask != 0));
        }

        private void ApplyDataSource() {
			// Skipped while loading designer output or serialising. Otherwise random data is
			// generated if needed and the series attributes are synced to the snapshot, which
			// requires seriesAttributes to be non-null.
			if (!this.IsInitializingFromDesignerOutput && !this.IsSerializing) {
                ((Internal.IDataEx)this.dataValues).RandomIfNeeded( Internal.RandomFlags.None );
                this.seriesAttributes.SyncWithData( this.dataSnapshot );
            }
        }

        /// <include file='Defs.doc' path='Defs/Chart/Antialiasing/*' />
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool Antialiasing {
            // The 8 bit is ignored when reading. Setting true stores 11, which reads back true;
            // setting false stores 8, or 0 with NoTextSmoothing, and both read back false.
            get {
                return (this.antialiasingFlags & ~(Internal.SmoothFlags)8) != 0;
            }
            set {
                this.antialiasingFlags = (Internal.SmoothFlags) ( value ? 11 : ( this.HasChartStyle( ChartStyles.NoTextSmoothing ) ? 0 : 8 ) );
                this.InvalidateComponents( (Internal.RepaintFlags)0x110020 );
			}
        }

        /// <include file='Defs.doc' path='Defs/Chart/Gallery/*' />
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [RefreshProperties( RefreshProperties.All )]
        public Gallery Gallery {
            get {
                return this.globalAttributes.Gallery;
			}
            set {
			    this.globalAttributes.Gallery = value;
			}
        }

        /// <include file='Defs.doc' path='Defs/Chart/GalleryAttributes/*' />
        [Category( "Attributes" )]
        [Browsable( false )]
        [Editor( "DravoTec.Designer.ExternalEditor,DravoTec.Designer, Version=7.0.4770.21933", typeof( System.Drawing.Design.UITypeEditor ) )]
        [TypeConverter( typeof( ExpandableObjectConverter ) )]
		[Internal.EldevexDescription( "Chart.GalleryAttributes" )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        public object GalleryAttributes {
            get {
				return globalAttributes.GalleryType;
			}
            set {
				// A Gallery value goes through the Gallery property. A gallery type object is
				// activated instead, and it is registered with the extension collection when
				// GetGalleryId returns 0. Any other value is ignored.
				if (typeof(Gallery).IsInstanceOfType(value)) {
					this.Gallery = (Gallery) value;
					return;
				}
				Internal.IGalleryType type = value as Internal.IGalleryType;
				if (type != null) {
					int index = 0;
					int result = Extensions.GetGalleryId( type );
					// A known id uses index 0; an unknown type gets both its id and its index from
					// AddGalleryType.
					if (result != 0) {
						index = 0;
					} else {
						result = extensionCollection.AddGalleryType( type, out index );
					}
					// Warnings are switched off only for the activation and are then set to true,
					// whatever their earlier value was.
					this.globalAttributes.WarnOfGalleryChange = false;
					this.globalAttributes.ActivateGalleryType( (Gallery)result, index, type, value as Internal.IGalleryTypeEx, false );
					this.globalAttributes.WarnOfGalleryChange = true;
					this.RequestRepaint( (Internal.RepaintFlags)0xF0000 );
					this.InvalidateComponents( (Internal.RepaintFlags)0x1F003F );
					// In design mode, the random sample data is refreshed for the new gallery.
					if (this.IsDesignMode) {
						this.RandomData.Update();
					}
				}
			}
        }

        /// <include file='Defs.doc' path='Defs/Chart/ExtraStyle/*' />
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public ChartStyles ExtraStyle {
            get {
                return this.chartStyles;
            }
            set {
                Internal.RepaintFlags IlOlO = (Internal.RepaintFlags)0x30;
				ChartStyles IlolO = this.chartStyles; // to detect change!
				this.SetChartStyles( value );
				// XOR of the old and new styles leaves only the bits that changed. Double
				// buffering is reapplied only when bit 2 or bit 1024 changed; for example, old 3
				// and new 1 give 2, which triggers it.
				IlolO = (ChartStyles) ((int) IlolO ^ (int) this.chartStyles);
				if ((((int) IlolO & 2) != 0) ||
					(((int) IlolO & 1024) != 0)) {
					this.ApplyDoubleBuffering();
				}
				this.InvalidateComponents( IlOlO );
            }
        }

		#endregion
	}
}
