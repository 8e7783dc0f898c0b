using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.IO;

using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	/// <summary>
	/// Provides a drawing control with extensive charting functionality.
	/// </summary>
	public partial class Chart : Control, ISerializable, ISupportInitialize, IDeserializationCallback, IFrameClient, IAdornmentHost, IContainerX, IDualData, IDataAmbient, IPaintDCHost, IPersistable, IChartComponent
	{
		#region Public methods
		/// <summary>
		/// Determines whether the ConditionalAttributes collection needs serializing.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeConditionalAttributes()
		{
			return conditionalAttributes != null && conditionalAttributes.Count > 0;
		}

		/// <summary>
		/// Determines whether the Commands collection needs serializing.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeCommands()
		{
			return commands != null;
		}

		/// <summary>
		/// Determines whether the Panes collection needs serializing.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializePanes()
		{
			// A single pane is the default and is not written out.
			return panes.Count > 1;
		}

		/// <summary>
		/// Determines whether the LegendBox needs serializing.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeLegendBox()
		{
			return legendBox != null;
		}

		/// <summary>
		/// Determines whether the DataGrid needs serializing.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeDataGrid()
		{
			return dataGrid != null;
		}

		/// <summary>
		/// Determines whether the ToolBar needs serializing.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeToolBar()
		{
			return toolBar != null;
		}

		/// <summary>
		/// Determines whether the MenuBar needs serializing.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeMenuBar()
		{
			// MenuBar is backed by the secondary toolbar field.
			return secondaryToolBar != null;
		}

		/// <summary>
		/// Determines whether the property has been set.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializePlotAreaMargin()
		{
			return !chartMargins.Auto;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetPlotAreaMargin()
		{	
			chartMargins.Reset();
		}

		/// <summary>
		/// Determines whether the Extensions collection needs serializing.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeExtensions()
		{
			return extensionCollection != null;
		}

		/// <summary>
		/// Determines whether the Gallery property needs serializing.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeGallery()
		{
			return globalAttributes.ShouldSerializeGallery();
		}

		/// <summary>
		/// Determines whether the GalleryAttributes property needs serializing.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeGalleryAttributes()
		{
			// Gallery attributes are stored only when they support IPersistable and the gallery is
			// at most Gallery.BigMax.
			return (GalleryAttributes != null && GalleryAttributes is IPersistable &&
				globalAttributes.Gallery <= Gallery.BigMax);
		}

		/// <summary>
		/// Determines whether the Palette property needs serializing.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializePalette()
		{
			return DravoTec.WinForms.Internal.Palette.IsCustomName(Palette);
		}

		#endregion Public methods

		#region Public properties

		/// <summary>
		/// Serializes the Chart to persistent memory (string)
		/// </summary>
		/// <returns>
		/// A String representing the complete Chart 
		/// </returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Bindable(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public string Template
		{
			// An unchanged chart yields null, so nothing is stored for it; the setter ignores null
			// in turn.
			get 
			{
				if (!Dirty)
					return null;

				// get current state
				MemoryStream ms = new MemoryStream();
				Export(FileFormat.BinaryTemplate, ms);
				ms.Flush();

				// write out template file
				byte [] buffer = ms.ToArray();
				String s = Convert.ToBase64String(buffer);
				ms.Close();

				return s;
			}

			set 
			{
				if (value == null)
					return;

				// convert base 64 binary pickle
				byte [] buffer = Convert.FromBase64String(value);
				MemoryStream ms = new MemoryStream(buffer);

				// read in entire barchart
				this.Import(FileFormat.BinaryTemplate, ms);
				ms.Close();
			}
		}

		/// <summary>
		/// Determines whether the Font needs serializing.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeFont()
		{
			return ((stateFlags & ChartState.FontSet) != 0);
		}

		/// <summary>
		/// Resets the font property to its default value.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void ResetFont()
		{			
			// Clears the FontSet flag so the font is no longer serialized, and asks for a new
			// layout for the default font.
			PersistenceHelper.ResetMember(ref chartFont, true);
			stateFlags &= ~(ChartState.FontSet);
			InvalidateComponents(RepaintFlags.Layout);
		}
		#endregion Public properties

		#region constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="Chart" qualify="true" />.
		/// </summary>	
		public Chart()
			: base()
		{
			// Layout is suspended while the license is checked and defaults are set, so the
			// control is laid out only once. Validate throws when no valid license exists.
			EnsureResourcesLoaded();
            SuspendLayout();
       		license = (RuntimeLicense)LicenseManager.Validate(typeof(Chart), this);
  			InitializeDefaults();
            StartSession();
            ResumeLayout();
		}

		/// <summary>
		/// Create new Chart instance using data restored from a SerializationInfo object.
		/// </summary>
		/// <param name="info">
		/// A <see cref="System.Runtime.Serialization.SerializationInfo" qualify="true" />.
		/// </param>
		/// <param name="context">
		/// A <see cref="System.Runtime.Serialization.StreamingContext" qualify="true" />.
		/// </param>
		protected Chart(SerializationInfo info, StreamingContext context)
	
			: this()
		{
			// The data is read as a binary export, matching what GetObjectData writes under the
			// "Data" key. The parameterless constructor runs first, so the import goes onto a
			// fully set-up chart.
			byte[] buffer = (byte[])info.GetValue("Data", typeof(byte[]));

			MemoryStream s = new MemoryStream(buffer, false);
			Import(FileFormat.Binary, s);
		}
		#endregion constructors
	
		#region internal methods

		[Conditional("NEVER")]
		private static void TraceUiObject(IUIObject adornment)
		{
		}

		/// <summary>
		/// Property that indicates if the layout is being initialized from Designer code.
		/// </summary>
		internal bool IsInitializingFromDesignerOutput
		{
			get 
			{ 
				return initDepth != 0; 
			}
		}
				
		/// <summary>
		/// Property that indicates if events are processed.
		/// </summary>
		private bool AllowEvents
		{
			get 
			{ 
				return true;
			}
		}

		private void LayoutAndRepaint()
		{			
			// Galleries past BigMax may produce a new set of legend items, so the legend is forced
			// to redraw before layout.
			if (globalAttributes.Attributes.gallery > Gallery.BigMax)
			{
				// We need to redraw the legend in case it gets a new set of LegendItems
				RequestRepaint(RepaintFlags.LegendForceRedraw);
			}
			PerformLayout();
			chartContext.ResetTracking();
		}

		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			MemoryStream stream = new MemoryStream();
			Export(FileFormat.Binary, stream);
			// ToArray copies only the written bytes, as in Template.
			byte[] buffer = stream.ToArray();
			info.AddValue("Data", buffer);
		}
		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		#region ICustomSerializable Members

		[Conditional("NEVER")]
		internal static void WritePersistBase(IPersistBase persistable, bool cache)
		{
		}

		[Conditional("NEVER")]
		internal static void WritePersistBaseNamed(bool serializing, IPersistBase persistable, string msg, LicenseFlags e)
		{
		}

        [Conditional("NEVER")]
        internal static void TraceFlag(bool exporting)
        {
        }
            
		#endregion ICustomSerializable Members

        internal bool ShouldPaintGraphics(IGraphicsEx gfx)
		{
            return true;
		}


		[Conditional("NEVER")]
		internal void ClearPendingState()
		{ 
		}

		[Conditional("NEVER")]
		internal void ApplyLink(ILink link)
		{
		}

		internal void RaiseChangedByUser()
		{
			OnChangedByUser(new ChangedByUserEventArgs());
		}

		/// <summary>
		/// A missing name falls back to "Chart1", and the parent name is added before it when there
		/// is a parent, for example "Form1.Chart1".
		/// </summary>
		internal string UniqueID
		{
			get
			{
				string parentName = Parent == null ? null : Parent.Name;
				String name = Name;
				if (String.IsNullOrEmpty(name))
					name = "Chart1";
				if (parentName != null)
					name = parentName + "." + name;

				return name;
			}
		}


		protected override Size DefaultSize
		{
			get { return new Size(375, 250); }
		}
		/// <summary>
		/// Page, arrow, Home and End keys reach the chart's own key handling instead of moving
		/// focus.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			bool bRet=base.IsInputKey(keyData);
			if(bRet)
				return true;
			switch(keyData)
			{
				case Keys.Prior:
				case Keys.Next:
				case Keys.Right:
				case Keys.Left:
				case Keys.Up:
				case Keys.Down:
				case Keys.Home:
				case Keys.End:
					return true;
				default:return false;
			}
		}
		#endregion Internal methods

		#region Protected methods
		protected override void OnBindingContextChanged(EventArgs e)
		{
			DataSourceSettings.RefreshDataProvider();
			base.OnBindingContextChanged(e);
		}
		protected override void OnHandleCreated(EventArgs e)
		{
			// A frame that has no size yet is sized before the handle-created handlers run.
			if(!frame.HasSize)
				OnResize(e);
			base.OnHandleCreated(e);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			// While events are suspended, bars are not told of the visibility change and pending
			// layout is not done.
			if((stateFlags & ChartState.EventsSuspended) != 0)
				return;

			frame.SendBarEvent(BarEvent.ParentVisible, Visible);

			// Layout that was put off while hidden is done at once when the control becomes
			// visible, using a temporary graphics object.
			if(Visible && (renderContext.m_pendingUpdates & RepaintFlags.Layout)!=0)
			{
				using(IGraphicsEx gfx = this.CreateGraphicsEx())
				{
					RecalcLayoutPass(gfx, false);
				}
			}
		}
		/// <summary>
		/// Enabled changes are not passed to the base control in design mode.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			if(this.IsDesignMode)return;
			base.OnEnabledChanged(e);
		}
		#endregion Protected methods

		#region Internal members

		void IContainerX.NavigateToHyperlink(ILink link, bool cached)
		{
 		}

		string ILinkHost.ResolveUrl(string url)
		{
			return url;
		}

		string ILinkHost.GetCrossPostUrl(string stlHyperlink, string source)
		{
			return null;
		}
		string ILinkHost.GetPostBackUrl(string source, bool canSubmit)
		{
			return null;
		}

		/// <summary>
		/// Nested Begin/EndInit calls are counted. IsInitializingFromDesignerOutput stays true
		/// until every BeginInit has been matched.
		/// </summary>
		void ISupportInitialize.BeginInit()
		{
			initDepth++;
		}
	
		void ISupportInitialize.EndInit() 
		{
			initDepth--;
		}
		public override Font Font
		{
			get
			{
				if(chartFont!=null)
					return chartFont;
				return base.Font;
			}
			set
			{
				// The chart font is set before the base font, so it is in effect before any base
				// change notification.
				SetChartFont(value);//We need the font to be loaded straight away
				base.Font=value;
			}

		}
		#endregion Properties

		#region Private methods

		private void InternalInit()
		{
			// set generic back color. This is the initial setting
			BackColor = backColorAmbient.Get(this);
            SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

			//We create the drawing window and add it as the only control
			chartContext=new ChartSurface(this);
			this.Controls.Add(chartContext);
		}
		private void SyncFrameControl(bool removeAdorn)
		{
			if(frame!=null)
				frame.DeleteAll(removeAdorn,this.chartContext);
			if(!removeAdorn)
				this.Controls.Add(chartContext);
		}

		/// <summary>
		/// Pending flags are merged before the suspension check, so flags passed while repainting
		/// is suspended are not dropped. A Resize request notifies the legend and data grid of the
		/// size change instead of repainting them, and Graphics turns that into a full invalidation
		/// (sizeChange 1).
		/// </summary>
		internal void InvalidateComponents(RepaintFlags aFlags)
		{
			MergeRepaintFlags(ref aFlags);
			if((stateFlags & ChartState.RepaintSuspended)!=0)
				return;

			bool invalidateAll = (aFlags & RepaintFlags.Graphics)!=0;
			if((aFlags & RepaintFlags.Resize)!=0)
			{
				int sizeChange = invalidateAll ? 1 : 0;
				if(chartContext!=null && invalidateAll)
					chartContext.Invalidate(true);
				if((aFlags & (RepaintFlags.Graphics | RepaintFlags.Legend | RepaintFlags.DockableBars))!=0 && legendBox!=null)
					((IDockableBar)legendBox).BarEvent(BarEvent.SizeChanged, sizeChange);
				if((aFlags & (RepaintFlags.Graphics | RepaintFlags.DataGrid | RepaintFlags.DockableBars))!=0 && dataGrid!=null)
					((IDockableBar)dataGrid).BarEvent(BarEvent.SizeChanged, sizeChange);
			}
			else
			{
				// ScaleFlags.IgnoreInvalDraw stops the drawing surface from being invalidated even
				// when Graphics is requested.
				if(invalidateAll && chartContext!=null && (renderContext.m_flags & ScaleFlags.IgnoreInvalDraw)==0)
					chartContext.Invalidate();

				// With Graphics and DockableBars both set, one Repaint bar event goes through the
				// frame instead of repainting each bar on its own.
				if(invalidateAll && (aFlags & RepaintFlags.DockableBars)!=0)
				{
					if(frame!=null)
						frame.SendBarEvent(BarEvent.Repaint, null);
				}
				else
				{
					if((aFlags & RepaintFlags.Legend)!=0 && legendBox!=null)
						legendBox.Repaint();
					if((aFlags & RepaintFlags.DataGrid)!=0 && dataGrid!=null)
						dataGrid.Repaint();
					if((aFlags & RepaintFlags.ToolBar)!=0 && toolBar!=null)
						toolBar.Repaint();
					if((aFlags & RepaintFlags.MenuBar)!=0 && secondaryToolBar!=null)
						secondaryToolBar.Repaint();
				}

				if((aFlags &RepaintFlags.Smart)!=0)
					Invalidate();
			}

			if((aFlags & RepaintFlags.Layout)!=0)
				Invalidate(true);

			// Deferred flags are handed on to RequestRepaint, and no immediate repaint is done for
			// them.
			if((aFlags & RepaintFlags.Deferred)!=0)
				RequestRepaint(aFlags);
		}

		/// <summary>
		/// The control is double buffered only when ChartStyles.DoubleBuffer is set and the frame
		/// border allows it. With no border, the style alone decides.
		/// </summary>
		private void UpdateDoubleBufferStyle()
		{
			bool doubleBuffer;
			if((chartStyles & ChartStyles.DoubleBuffer)==0)
			{
				doubleBuffer = false;
			}
			else
			{
				IAdornment border = frame.Border;
				doubleBuffer = border == null ? true : (border.Flags & AdornmentFlags.DoubleBuffer)!=0;
			}
			SetStyle(ControlStyles.OptimizedDoubleBuffer, doubleBuffer);
		}

		/// <summary>
		/// The drawing surface drops double buffering while CacheImage is on. Bars get the plain
		/// style value, and the control's own style is worked out last.
		/// </summary>
		private void ApplyDoubleBuffering()
		{
			bool doubleBuffer = (chartStyles & ChartStyles.DoubleBuffer)!=0;
			chartContext.SetControlStyle(ControlStyles.OptimizedDoubleBuffer, doubleBuffer && !HasChartStyle(ChartStyles.CacheImage));
			frame.SendBarEvent(BarEvent.SetDoubleBuffer, doubleBuffer);
			UpdateDoubleBufferStyle();
		}

		private bool InteractiveImage
		{
			get { return false; }
		}

		/// <summary>
		/// Layout and Recalc pending flags are cleared before the frame recomputes, so a later
		/// visibility change does not run the pass again.
		/// </summary>
		private void RecalcLayoutPass(IGraphicsEx gfx, bool hard)
		{
			renderContext.ResetLayoutState();

			// reset chart dirty flags
			renderContext.m_pendingUpdates &= ~(RepaintFlags.Layout | RepaintFlags.Recalc);

			LayoutFlag layoutFlags = LayoutFlag.Interactive;

			// A subscription license lays out the chart without the dockable bars.
			if(license.HasSubscriptionFlag())
				layoutFlags |= LayoutFlag.IgnoreBars;

			// hard is true when all layout must be recomputed
			if(hard)
				layoutFlags |= LayoutFlag.FullLayout;

			frame.RecalcLayout(gfx,layoutFlags);
		}
		private Rectangle GetClientRectangle()
		{
			return chartContext.ClientRectangle;
		}

		internal String GetInfoString(String context, HitType hit, int page, int no, GetInfoStringFlag flag)
		{
			return BuildInfoString(context, hit, page, no, flag, null);
		}

		internal bool IsDesignMode
		{
			get 
			{
				return DesignMode;
			}
		}
		
		internal ChartSurface DrawWindow
		{
			get { return chartContext; }
		}

		/// <summary>
		/// Walks up the parent chain while RightToLeft is Inherit, so the first explicit setting
		/// wins: Yes gives right-aligned reading order, and No stops the walk. A SecurityException
		/// during the walk falls back to 0, which means no extra options.
		/// </summary>
		internal MessageBoxOptions GetMessageBoxOptions()
		{
			try
			{
				Control ctrl = this;
				while(ctrl != null)
				{
					RightToLeft rtl = ctrl.RightToLeft;
					if(rtl==RightToLeft.Yes) return (MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
					if(rtl!=RightToLeft.Inherit)
						break;
					ctrl = ctrl.Parent;
				}
			}
			catch (System.Security.SecurityException)
			{
				// Accessing RightToLeft property is not supported in an hosting context
			}
			return 0;
		}
		internal void ShowMessage(string message, string title)
		{
			MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, GetMessageBoxOptions());
		}
		/// <summary>
		/// Returns false instead of throwing when the unmanaged code demand fails, and keeps
		/// ChartState.UnmanagedCodePermission in step with the result so later checks can read the
		/// flag.
		/// </summary>
		internal bool CheckUnmanagedCodePermission()
		{
			try
			{
                new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode).Demand();
				stateFlags |= ChartState.UnmanagedCodePermission;
				return true;
			}
			catch (System.Security.SecurityException)
			{
				stateFlags &= ~(ChartState.UnmanagedCodePermission);
			}

			return false;
		}

#endregion
	}
}
