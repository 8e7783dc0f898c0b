/*
 * Customises a WinForms chart control and defines conditional, range-based point attributes for
 * it. The chart hides several inherited Control properties by returning fixed values, with setters
 * that throw or do nothing. It detaches a back-color subscription on dispose. It exposes mouse,
 * tip, URL and data-edit events whose raisers fire only when a handler exists and AllowEvents is
 * true. Condition stores a numeric range with optionally open ends, an inversion flag, an active
 * flag and a data element selector, and every setter notifies an optional owner.
 * ConditionalAttributes pairs a Condition with an optional series filter. Condition edits flow
 * from Condition.Update to IConditionOwner.Update, which repaints the chart and, in design mode,
 * makes the owning collection recalculate.
 */
using DravoTec.WinForms.Internal;
using System;
using System.Security;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using System.Runtime.Serialization;


namespace DravoTec.WinForms
{
	#region Chart

	/// <include path='And/Doc[@for="Chart"]/*' file='Doc/Chart.xml'/>
	public partial class Chart : Control, ISerializable, IDeserializationCallback, Internal.IFrameClient, Internal.IAdornmentHost, Internal.IContainerX, Internal.IDualData, Internal.IDataAmbient, Internal.IPaintDCHost, Internal.IPersistable, ISupportInitialize, IChartComponent
	{
		#region updated

		/// <summary>
		/// Hides the property.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ImageLayout BackgroundImageLayout
		{
			// Reports None regardless of state, and the setter rejects any value, so layout can
			// only come from the Background property.
			get
			{
				return ImageLayout.None;
			}

			set
			{
				throw new NotSupportedException("Use Background property to set an ImageBackground object.");
			}
		}

		/// <summary>
		/// Hides the property.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool AutoSize
		{
			// Always reports true, and the empty setter discards whatever is assigned, so setting
			// AutoSize has no effect and raises no error.
			get
			{
				return true;
			}

			set
			{
			}
		}

		/// <summary>
		/// Hides the property.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ContextMenuStrip ContextMenuStrip
		{
			// Always returns null, and the setter throws, so menus must go through the Commands
			// property.
			get
			{
				return null;
			}

			set
			{
				throw new NotSupportedException("Use Commands property instead.");
			}
		}

		#endregion

		/// <include path='Doc[@for="Chart.ShowPropertiesDialog"]/*' file='Doc/Chart.xml'/>
		public bool ShowPropertiesDialog(object context, int pageNumber)
		{
			// The as cast turns a context that does not implement IUIObject into null instead of
			// throwing. The page number and a resource set loaded under "UI.PropertyFrame" go to
			// the settings dialog, and its bool result is returned unchanged.
			return Internal.UI.SettingsDialog.ShowSettings(chartContext, this, context as Internal.IUIObject, pageNumber, LoadResourceSet("UI.PropertyFrame", typeof(Internal.UI.ResourceSetOptimized)));
		}

		#region disposing

		/// <summary>
		/// Managed resources are released only when disposing is true, but the back-color unhook
		/// runs on both paths. Clearing backColorSource after unhooking makes a repeated Dispose
		/// skip that block, and the source no longer holds a delegate that references this chart.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
#pragma warning disable 0436
			if (disposing)
				DisposeResources();

			if (backColorSource != null)
			{
				backColorSource.BackColorChanged -= backColorChangedHandler;
				backColorSource = null;
			}

			base.Dispose(disposing);
#pragma warning restore 0436
		}

		#endregion

		#region Events

		#region FontChanged

		/// <include path='Doc[@for="Chart.Font"]/*' file='Doc/Chart.xml'/>
		protected override void OnFontChanged(EventArgs e)
		{
			// Font changes are handled only by invalidating components with flag 4096;
			// base.OnFontChanged is not called here.
			InvalidateComponents((Internal.RepaintFlags)4096);
		}

		#endregion

		#region Focus

		/// <include path='Doc[@for="Chart.Font"]/*' file='Doc/Control.xml'/>
		public new bool Focus()
		{
			// A SecurityException from base.Focus is swallowed and reported as false, the same
			// result as a refused focus.
			try
			{
				return base.Focus();
			}
			catch (SecurityException)
			{
			}
			return false;
		}

		#endregion

		#region Refresh

		/// <include path='Doc[@for="Chart.Refresh"]/*' file='Doc/Chart.xml'/>
		public override void Refresh()
		{
            // Components are invalidated before base.Refresh forces the synchronous repaint, so
            // that repaint already sees the invalidated state.
            InvalidateComponents((Internal.RepaintFlags)1056800);
			base.Refresh();
		}

		#endregion

		#region ProcessUrl

		/// <include path='Doc[@for="Chart.ProcessUrl"]/*' file='Doc/Chart.xml'/>
		public event ProcessUrlEventHandler ProcessUrl
		{
			// Synchronized accessors lock on the instance, so concurrent subscribe and unsubscribe
			// calls cannot lose handlers. Every event below except Highlighting uses this pattern.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { processUrlHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { processUrlHandler -= value; }
		}

		protected internal void OnProcessUrl(Internal.IUIObject uiObject)
		{
			// Fires only when a handler is attached and AllowEvents is on. A new
			// ProcessUrlEventArgs wraps the UI object on each call.
			if (processUrlHandler != null && AllowEvents)
				processUrlHandler(this, new ProcessUrlEventArgs(uiObject));
		}

		#endregion

		#region MouseClick

        /// <include path='Doc[@for="Chart.MouseClick"]/*' file='Doc/Chart.xml'/>
		public event HitTestEventHandler MouseClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { hitTestHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { hitTestHandler -= value; }
		}

		/// <summary>
		/// The caller's HitTestEventArgs instance is passed through unchanged, so anything a
		/// handler sets on it is visible to the caller afterwards.
		/// </summary>
		protected internal void OnMouseClick(HitTestEventArgs args)
		{
			if (hitTestHandler != null && AllowEvents)
			{
				hitTestHandler(this, args);
			}
		}

		#endregion

		#region MouseDoubleClick

        /// <include path='Doc[@for="Chart.MouseDoubleClick"]/*' file='Doc/Chart.xml'/>
		public event HitTestEventHandler MouseDoubleClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { hitTestHandlerSecondary += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { hitTestHandlerSecondary -= value; }
		}

		/// <summary>
		/// Double-clicks use their own delegate field, separate from MouseClick, so subscribers to
		/// one event are never called for the other.
		/// </summary>
		protected internal void OnMouseDoubleClick(HitTestEventArgs args)
		{
			if (hitTestHandlerSecondary != null && AllowEvents)
				hitTestHandlerSecondary(this, args);
		}
		#endregion

		#region MouseDown

        /// <include path='Doc[@for="Chart.MouseDown"]/*' file='Doc/Chart.xml'/>
		public event HitTestEventHandler MouseDown
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { hitTestHandlerTertiary += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { hitTestHandlerTertiary -= value; }
		}

		/// <summary>
		/// Uses a third delegate field, with the same AllowEvents gate as the other hit-test
		/// raisers.
		/// </summary>
		protected internal void OnMouseDown(HitTestEventArgs args)
		{
			if (hitTestHandlerTertiary != null && AllowEvents)
				hitTestHandlerTertiary(this, args);
		}
		#endregion

		#region MouseUp

        /// <include path='Doc[@for="Chart.MouseUp"]/*' file='Doc/Chart.xml'/>
		public event HitTestEventHandler MouseUp
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { hitTestHandlerQuaternary += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { hitTestHandlerQuaternary -= value; }
		}

		/// <summary>
		/// Uses a fourth delegate field; nothing is raised while AllowEvents is false.
		/// </summary>
		protected internal void OnMouseUp(HitTestEventArgs args)
		{
			if (hitTestHandlerQuaternary != null && AllowEvents)
				hitTestHandlerQuaternary(this, args);
		}
		#endregion

		#region MouseMove

		/// <include path='Doc[@for="Chart.MouseMove"]/*' file='Doc/Chart.xml'/>
		public event HitTestEventHandler MouseMove
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { hitTestHandlerQuinary += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { hitTestHandlerQuinary -= value; }
		}

		/// <summary>
		/// Uses a fifth delegate field, so MouseMove subscribers are kept apart from the click and
		/// button events.
		/// </summary>
		protected internal void OnMouseMove(HitTestEventArgs args)
		{
			if (hitTestHandlerQuinary != null && AllowEvents)
				hitTestHandlerQuinary(this, args);
		}
		#endregion

		#region DataChangedByUser

        /// <include path='Doc[@for="Chart.DataChangedByUser"]/*' file='Doc/Chart.xml'/>
		public event PointLabelEventHandler DataChangedByUser
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { dataChangedByUserHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { dataChangedByUserHandler -= value; }
		}

		protected internal void OnDataChangedByUser(PointLabelEventArgs e)
		{
#pragma warning disable 0436
			// While AllowEvents is false, user edits to data are not reported to subscribers.
			if (dataChangedByUserHandler != null && AllowEvents)
				dataChangedByUserHandler(this, e);
#pragma warning restore 0436
		}
		#endregion

		#region GetTip

		/// <include path='Doc[@for="Chart.GetTip"]/*' file='Doc/Chart.xml'/>
		public event GetTipEventHandler GetTip
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { getTipHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { getTipHandler -= value; }
		}

		protected internal void OnGetTip(GetTipEventArgs e)
		{
			// Handlers fill e in place, so any tip they set is visible to the caller after return.
			// With no handler, or with AllowEvents off, e stays exactly as the caller built it.
			if (getTipHandler != null && AllowEvents)
				getTipHandler(this, e);
		}
		#endregion

		#region Highlighting

		/// <include path='Doc[@for="Chart.Highlighting"]/*' file='Doc/Chart.xml'/>
		public event HighlightingEventHandler Highlighting
		{
			// Subscriptions are forwarded to highlightAttributes, so the chart keeps no handler
			// field for this event, and these accessors are not synchronized.
			add
			{
				highlightAttributes.Highlighting += value;
			}

			remove
			{
				highlightAttributes.Highlighting -= value;
			}
		}

		#endregion

		#endregion

		#region Nested types

		/// <summary>
		/// Static, so one lock object is shared by every chart instance.
		/// </summary>
		private static object syncRoot = new object();

		/// <summary>
		/// Bundles flags, series and point attributes and two label collections into a single
		/// reference.
		/// </summary>
		class CallbackState
		{
			public Internal.MultiFlag flags;
			public SeriesAttributesCollection seriesAttributes;
			public PointAttributesCollection pointAttributes;
			public Internal.ILabelCollection primaryLabels;
			public Internal.ILabelCollection secondaryLabels;
		}

		#endregion
		#region Text & BackgroundImage properties are hidden

		/// <summary>
		/// Hides the property.
		/// </summary>
		[Bindable(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			// Always null, and the setter throws, so titles must be set through the Titles
			// property.
			get
			{
				return null;
			}

			set
			{
				throw new NotSupportedException("Use Titles property instead.");
			}
		}

		/// <summary>
		/// Hides the property.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Image BackgroundImage
		{
			// Always null, and the setter throws, so any image must come from an ImageBackground
			// set through the Background property.
			get
			{
				return null;
			}

			set
			{
				throw new NotSupportedException("Use Background property to set an ImageBackground object.");
			}
		}

		#endregion
	}

	#endregion

	#region Condition

	/// <include path='Doc[@for="Condition"]/*' file='Doc/Condition.xml'/>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Condition : MarshalByRefObject, Internal.IPersistable
	{
		#region Properties

		/// <summary>
		/// Bounds default to negative and positive infinity, so with closed ends an untouched
		/// condition accepts every finite value.
		/// </summary>
		double m_From;
		double m_To;
		bool m_OpenFrom;
		bool m_OpenTo;
		bool m_Inverse;
		bool m_Active;
		Internal.DataElement m_DataElement;
		/// <summary>
		/// Set by ConditionalAttributes. While it is null, setters change fields without notifying
		/// anyone.
		/// </summary>
		internal IConditionOwner owner;

		/// <include path='Doc[@for="Condition.DefaultNegativeInfinity"]/*' file='Doc/Condition.xml'/>
		[DefaultValue(Double.NegativeInfinity), Internal.EldevexDescription("Condition.From"), NotifyParentProperty(true)]
		public double From
		{
			get
			{
				return m_From;
			}

			set
			{
				// Each setter assigns and then calls Update, so the owner is notified on every
				// assignment, even when the value is unchanged.
				m_From = value;
				Update();
			}
		}

		/// <include path='Doc[@for="Condition.OpenFrom"]/*' file='Doc/Condition.xml'/>
		[DefaultValue(false), NotifyParentProperty(true), Internal.EldevexDescription("Condition.FromOpen")]
		public bool FromOpen
		{
			get
			{
				return m_OpenFrom;
			}

			set
			{
				m_OpenFrom = value;
				Update();
			}
		}

		/// <include path='Doc[@for="Condition.DefaultPositiveInfinity"]/*' file='Doc/Condition.xml'/>
        [DefaultValue(Double.PositiveInfinity), NotifyParentProperty(true), Internal.EldevexDescription("Condition.To")]
		public double To
		{
			get
			{
				return m_To;
			}

			set
			{
				m_To = value;
				Update();
			}
		}

		/// <include path='Doc[@for="Condition.OpenTo"]/*' file='Doc/Condition.xml'/>
        [DefaultValue(false), NotifyParentProperty(true), Internal.EldevexDescription("Condition.ToOpen")]
		public bool ToOpen
		{
			get
			{
				return m_OpenTo;
			}

			set
			{
				m_OpenTo = value;
				Update();
			}
		}

		/// <include path='Doc[@for="Condition.Inverse"]/*' file='Doc/Condition.xml'/>
        [DefaultValue(false), NotifyParentProperty(true), Internal.EldevexDescription("Condition.Inverse")]
		public bool Inverse
		{
			get
			{
				return m_Inverse;
			}

			set
			{
				m_Inverse = value;
				Update();
			}
		}

		/// <include path='Doc[@for="Condition.Active"]/*' file='Doc/Condition.xml'/>
        [DefaultValue(true), NotifyParentProperty(true), Internal.EldevexDescription("Condition.Active")]
		public bool Active
		{
			get
			{
				return m_Active;
			}

			set
			{
				m_Active = value;
				Update();
			}
		}

		/// <include path='Doc[@for="Condition.DataElement"]/*' file='Doc/Condition.xml'/>
        [DefaultValue(Internal.DataElement.YValue), NotifyParentProperty(true), Internal.EldevexDescription("Condition.DataElement")]
		public Internal.DataElement DataElement
		{
			get
			{
				return m_DataElement;
			}

			set
			{
				m_DataElement = value;
				Update();
			}
		}

		#endregion

		#region public methods

		/// <summary>
		/// Delegates with infinite bounds, so a new condition matches all finite values until
		/// configured.
		/// </summary>
		public Condition() : this(Double.NegativeInfinity, Double.PositiveInfinity)
		{
		}

		/// <summary>
		/// Leaves owner unset; a caller that wants change notifications must attach the owner
		/// afterwards.
		/// </summary>
		internal Condition(double from, double to)
		{
			m_From = from;
			m_To = to;
			m_Active = true;
			m_DataElement = Internal.DataElement.YValue;
		}


		/// <summary>
		/// Runs the default setup first, then attaches the owner so later property changes
		/// propagate.
		/// </summary>
		internal Condition(IConditionOwner owner)
			: this()
		{
			this.owner = owner;
		}

		/// <include path='Doc[@for="Condition.ToString"]/*' file='Doc/System.xml'/>
		public override string ToString()
		{
			return "Condition";
		}

		void Internal.IPersistable.Serialize(Boolean save, Internal.IPersistBase persist)
		{
			// Load and save share this body; each field passes by ref together with a default that
			// matches what the constructor sets. DataElement goes through a boxed Enum and is cast
			// back. Update is not called here, so loading does not notify the owner.
			persist.Serialize("From", ref m_From, Double.NegativeInfinity);
			persist.Serialize("To", ref m_To, Double.PositiveInfinity);
			persist.Serialize("FromOpen", ref m_OpenFrom, false);
			persist.Serialize("ToOpen", ref m_OpenTo, false);
			persist.Serialize("Inverse", ref m_Inverse, false);
			persist.Serialize("Active", ref m_Active, true);
			m_DataElement = (Internal.DataElement)(Object)persist.Serialize("DataElement", (Enum) m_DataElement, (Enum) Internal.DataElement.YValue);
		}

		#endregion
		#region helper code

		/// <summary>
		/// This method checks whether a value meets this condition.
		/// </summary>
		/// <param name="value"></param>
		/// <returns>True if the condition is met.</returns>
		public Boolean Evaluate(Double value)
		{
			Boolean low, high;

            // The lower bound is tested first, and a value below From returns m_Inverse without
            // testing To. With From=0 and To=10 and both ends closed, 5 and 10 give true and -1
            // gives false, or true when Inverse is set. With ToOpen, 10 gives false. NaN fails
            // every comparison and so yields m_Inverse.
            if (m_OpenFrom)
                low = value > m_From;
            else
                low = value >= m_From;

			if (low)
			{
				if (m_OpenTo)
					high = value < m_To;
				else
					high = value <= m_To;

				return m_Inverse ? !high : high;
			}
			else
				return m_Inverse;
		}

		/// <summary>
		/// A standalone condition with no owner changes silently.
		/// </summary>
		void Update()
		{
			if (owner != null)
				owner.Update();
		}

		internal bool MatchesData(Internal.IData data, int series, int point)
		{
			IDataArray array;
			double v;
			// An inactive condition never matches, whatever the Inverse setting.
			if (m_Active == false)
				return false;

			// For XValue, v is preset to the 1-based point index, which is used only when the X
			// array holds no data. For example, point 2 evaluates 3. For YValue and YFrom, v stays
			// NaN, so an empty array means no match.
			v = Double.NaN;
			switch (m_DataElement)
			{
				case Internal.DataElement.YValue:
					array = data.Y;
					break;
				case Internal.DataElement.XValue:
					array = data.X;
					v = point + 1;
					break;
				case Internal.DataElement.IniValue:
				// IniValue and any other enum value read from YFrom.
				default:
					array = data.YFrom;
					break;
			}

			if (array.HasData)
				v = array[series, point];
			else if (Double.IsNaN(v))
				return false;

			return Evaluate(v);
		}

		#endregion
	}

	#endregion
	#region ConditionalAttributes

	/// <include path='Doc[@for="ConditionalAttributes"]/*' file='Doc/ConditionalAttributes.xml'/>
	[TypeConverter(typeof(Internal.InstanceDescriptorConverter))]
	public class ConditionalAttributes : PointAttributes, Internal.IPersistable, IConditionOwner, Internal.ILegendItem, Internal.IRequiresIndex, ICollectionOwner
	{
		/// <summary>
		/// m_Owner is given by SetOwner, and m_Index by SetIndex. An m_Series of -1 means no series
		/// filter.
		/// </summary>
		IConditionalCollection m_Owner;
		int m_Series;
		Condition m_Condition;
		int m_Index;

		/// <include path='Doc[@for="ConditionalAttributes.Init0"]/*' file='Doc/ConditionalAttributes.xml'/>
		public ConditionalAttributes()
		{
			// -1 makes MatchesData skip the series test, so the attributes apply to every series.
			m_Series = -1;
		}

		/// <include path='Doc[@for="ConditionalAttributes.Init3"]/*' file='Doc/ConditionalAttributes.xml'/>
		public ConditionalAttributes(double from, double to, Color color) : this()
		{
			// The (from, to) constructor does not attach an owner, so it is set by hand here to
			// route condition edits back to this object.
			m_Condition = new Condition(from, to);
			m_Condition.owner = this;
			
			Color = color;
		}

		/// <include path='Doc[@for="ConditionalAttributes.Condition"]/*' file='Doc/ConditionalAttributes.xml'/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Internal.EldevexDescription("ConditionalAttributes.Condition")]
		public Condition Condition
		{
			get
			{
				// Created lazily with this object as owner. Until the first read, m_Condition
				// stays null, and MatchesData returns false.
				if (m_Condition == null)
					m_Condition = new Condition(this);
				return m_Condition;
			}
		}

		/// <include path='Doc[@for="ConditionalAttributes.Series"]/*' file='Doc/ConditionalAttributes.xml'/>
		[DefaultValue(-1), NotifyParentProperty(true), Internal.EldevexDescription("ConditionalAttributes.Series"), TypeConverter(typeof(Internal.SeriesIndexConverter))]
		public int Series
		{
			get
			{
				return m_Series;
			}

			set
			{
				// Keeps the local copy and the base PointAttributes.Series in step, then asks the
				// owning collection to recalculate.
				m_Series = value;
				base.Series = value;
				Update();
			}
		}

		/// <include path='Doc[@for="ConditionalAttributes.ToString"]/*' file='Doc/System.xml'/>
		public override string ToString()
		{
			// Shows the point-attribute Text, so lists and editors display each entry by its
			// label.
			return Text;
		}

		void Internal.IPersistable.Serialize(Boolean save, Internal.IPersistBase persist)
		{
			// Base attributes are serialized first, then Series and Condition. After a load the
			// owner is reattached, because Condition.Serialize does not restore it.
			SerializeAttributes(save, persist);
			persist.Serialize("Series", ref m_Series, -1);
			m_Condition = (Condition)persist.Serialize("Condition", m_Condition, "Condition");

			if (save == false && m_Condition != null)
			{
				m_Condition.owner = this;
			}
		}

		void ICollectionOwner.SetOwner(IConditionalCollection a_owner)
		{
			// Needed before Update and SetAttribute can reach the collection; until then both skip
			// the owner.
			m_Owner = a_owner;
		}

		void IConditionOwner.Update()
		{
			// Collection recalculation runs only in design mode; in every mode the chart is
			// repainted with UpdateLabelsLayout.
			if (Ambient != null && Ambient.DesignMode)
			{
				Update();
			}

			base.UpdateChart(Internal.RepaintFlags.UpdateLabelsLayout);
		}

		PointAttributes Internal.ILegendItem.Attributes 
        { 
            get 
            { 
                return this; 
            } 
        }

		void Internal.IRequiresIndex.SetIndex(int index)
		{
			// Index used by SetAttribute to tell the owning collection which entry's text changed.
			m_Index = index;
		}

		void Update()
		{
			// The owner is cast to ConditionalAttributesCollection, so an owner of any other
			// IConditionalCollection type throws InvalidCastException here.
			if (m_Owner != null)
			{
				((ConditionalAttributesCollection) m_Owner).Recalculate();
			}
		}

		protected internal override Boolean SetAttribute(Internal.AttributeCode attributeCode, Object attributeValue)
		{
			// Text changes are mirrored to the owning collection at m_Index before the base stores
			// them. Other attribute codes go straight to the base, and the base's result is
			// returned.
			if (attributeCode == Internal.AttributeCode.Text)
			{
				if (m_Owner != null)
					m_Owner.SetText(m_Index, (String)attributeValue);
			}
			return base.SetAttribute(attributeCode, attributeValue);
		}

		internal Boolean MatchesData(Internal.IData data, int series, int point)
		{
			// Cheap filters come first: a missing condition, or a series mismatch when m_Series is
			// not -1, returns false without reading data. For example, m_Series=2 and series=1
			// gives false.
			if (m_Condition == null)
				return false;

			if (m_Series != -1 && m_Series != series)
				return false;

			return m_Condition.MatchesData(data, series, point);
		}
	}
	#endregion
}
