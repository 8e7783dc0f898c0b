/*
 * Implements the chart's explicit interface members, its public events and the designer's
 * serialization checks. CheckExtension reads an extra field from the license and maps its first
 * character to a license type, parsing two numbers for trial-style entries. GetAttributesBase
 * clones the global attributes and layers on default pattern and color, then series, point and
 * conditional settings, then a per-point override. Each public event keeps its handlers in a
 * private delegate field behind a synchronized add and remove, and the matching On method invokes
 * that field only while AllowEvents is true. The ShouldSerialize and Reset methods report and
 * restore appearance properties that differ from their defaults.
 */
using DravoTec.WinForms.Internal;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
namespace DravoTec.WinForms
{
	public partial class Chart : Control, IContainerX, IPaintDCHost, IPersistable, IDualData, IDataAmbient, IFrameClient, IAdornmentHost, IDeserializationCallback, ISerializable, ISupportInitialize, IChartComponent
	{
		LicenseTypes IContainerX.CheckExtension(string extensionName, out string message)
		{
			// Cleared first so every return path that sets no text hands back null.
			message = null;
			string extension = this.license.GetExtraField(extensionName);
			// A missing or empty field yields Invalid with an explanatory message; the switch
			// below needs at least one character.
			if (extension == null || extension.Length == 0)
			{
				message = string.Format(this.Culture, "Invalid {0} License", new object[]
				{
					extensionName
				});
				return LicenseTypes.Invalid;
			}
			// Malformed trial fields surface as ArgumentOutOfRangeException from Substring or
			// FormatException from int.Parse; both are caught below and end as Invalid with a null
			// message.
			try
			{
				switch (extension[0])
				{
				case 'I':
				case 'P':
				case 'R':
				case 'S':
				case 'W':
					return LicenseTypes.Licensed;
				case 'L':
					// This letter also calls EnableExtensionFeatures with false, true, true before
					// reporting Licensed.
					this.EnableExtensionFeatures(false, true, true);
					return LicenseTypes.Licensed;
				case 'B':
				case 'T':
				{
					// The first two characters are skipped, then the first number runs to the next
					// comma. If no comma follows, IndexOf gives -1, the Substring length goes
					// negative and the exception path returns Invalid.
					int index = 2;
					int num = extension.IndexOf(',', index);
					int height = int.Parse(extension.Substring(index, num - index), CultureInfo.InvariantCulture);
					index = num + 1;
					num = extension.IndexOf(',', index);
					// The second number may run to the end of the field, so a missing second comma
					// is allowed.
					if (num == -1)
					{
						num = extension.Length;
					}
					int width = int.Parse(extension.Substring(index, num - index), CultureInfo.InvariantCulture);
					// Worked example: with numbers 100 and 30, x is 37722 and the field counts as
					// Trial while today's OLE Automation date lies in 37722 through 37752
					// inclusive.
					double x = (double)height + 37622.0;
					// ToOADate carries the time of day as a fraction, so the final day only counts
					// up to its start; later that day exceeds the upper bound.
					double x2 = DateTime.Now.ToOADate();
					if (x2 >= x && x2 <= x + (double)width)
					{
						return LicenseTypes.Trial;
					}
					message = string.Format(this.Culture, "{0} License has expired", new object[]
					{
						extensionName
					});
					// Returns three flags combined, so a caller testing for Invalid, Trial or
					// Expired alone finds each one set.
					return LicenseTypes.Invalid | LicenseTypes.Trial | LicenseTypes.Expired;
				}
				default:
					// Unknown letters give Invalid without setting a message.
					return LicenseTypes.Invalid;
				}
			}
			catch (ArgumentOutOfRangeException)
			{
			}
			catch (FormatException)
			{
			}
			// Reached only after a caught parse exception.
			return LicenseTypes.Invalid;
		}
		/// <summary>
		/// Returns null when no global attributes exist. With -1 for series or point it returns the
		/// plain clone plus any override. Otherwise each layer below is applied in order, so the
		/// point override written last wins over conditional, point and series settings.
		/// </summary>
		AttributesBase IContainerX.GetAttributesBase(int series, int point, object pointData)
		{
			if (this.globalAttributes == null)
			{
				return null;
			}
			AttributesBase attributesBase = this.globalAttributes.Attributes.Clone();
			if (attributesBase != null && series != -1 && point != -1)
			{
				int pattern = series;
				// Pattern and default color follow the point index instead of the series when the
				// gallery has OneSeries or the attributes carry EachBar. For example, with series
				// 2, point 5 and EachBar set, pattern 5 and series color 5 are used.
				bool eachPoint = (this.globalAttributes.TypeProp & GalleryProp.OneSeries) != 0 || attributesBase.IsFlag(AttributesFlags.EachBar);
				if (eachPoint)
				{
					pattern = point;
				}
				// The index is cast straight to HatchStyle, so it becomes that enum's member with
				// the same numeric value.
				attributesBase.pattern = (HatchStyle)pattern;
				attributesBase.color = ((IAmbient)this).GetDefaultSeriesColor(pattern);
				// The alternate color is derived from the color just chosen, so it must follow
				// that assignment.
				attributesBase.alternateColor = PersistenceHelper.GetEffectColor(BorderEffect.Opposite, attributesBase.color);
				this.Series.ApplyAttributes(series, attributesBase);
				this.Points.ApplyAttributes(series, point, attributesBase);
				if (this.conditionalAttributes != null)
				{
					this.conditionalAttributes.ApplyConditions(attributesBase);
				}
			}
			// The explicit cast requires pointData to be null or a PointAttributes; any other type
			// throws InvalidCastException.
			PointAttributes attributesOverride = (PointAttributes)pointData;
			if (attributesOverride != null && attributesBase != null)
			{
				attributesOverride.Apply(attributesBase);
			}
			return attributesBase;
		}
		string[] IContainerX.PaletteNames
		{
			get
			{
				// The getter runs InitializePalettes before returning the names; the setter stores
				// the array without it.
				this.InitializePalettes();
				return this.paletteNames;
			}
			set
			{
				this.paletteNames = value;
			}
		}
		void IContainerX.SetDirty()
		{
			this.RaiseChangedByUser();
		}
		bool IContainerX.ValidateSeriesGallery
		{
			get
			{
				// True while SkipGalleryValidation is clear; the setter clears the flag for true
				// and sets it for false.
				return (this.stateFlags & ChartState.SkipGalleryValidation) == ChartState.None;
			}
			set
			{
				if (value)
				{
					this.stateFlags &= ~ChartState.SkipGalleryValidation;
					return;
				}
				this.stateFlags |= ChartState.SkipGalleryValidation;
			}
		}
		IUIObject IPaintDCHost.BuildUIObject(object item)
		{
			// Items that are not a SeriesPointIndex are returned as IUIObject, or null when they
			// don't implement it.
			SeriesPointIndex seriesPointIndex = item as SeriesPointIndex;
			if (seriesPointIndex == null)
			{
				return item as IUIObject;
			}
			// An index with both series and point negative maps to no UI object.
			if (seriesPointIndex.series < 0 && seriesPointIndex.point < 0)
			{
				return null;
			}
			// The fourth argument is true exactly when inBetween is false; the fifth passes
			// inBetween itself.
			return new PointInteraction(this, seriesPointIndex.series, seriesPointIndex.point, !seriesPointIndex.inBetween, seriesPointIndex.inBetween);
		}
		/// <summary>
		/// Each event accessor in this file is MethodImplOptions.Synchronized, which locks on the
		/// chart instance, so concurrent adds and removes can't lose a handler. Delegate.Remove of
		/// a handler that isn't present leaves the list unchanged.
		/// </summary>
		public event CustomPaintEventHandler PostPaint
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.customPaintOverlayHandler = (CustomPaintEventHandler)Delegate.Remove(this.customPaintOverlayHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.customPaintOverlayHandler = (CustomPaintEventHandler)Delegate.Combine(this.customPaintOverlayHandler, value);
			}
		}
		public event CustomPaintEventHandler PrePaint
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.customPaintHandler = (CustomPaintEventHandler)Delegate.Remove(this.customPaintHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.customPaintHandler = (CustomPaintEventHandler)Delegate.Combine(this.customPaintHandler, value);
			}
		}
		public event AxisLabelEventHandler GetAxisLabel
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.axisLabelHandler = (AxisLabelEventHandler)Delegate.Remove(this.axisLabelHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.axisLabelHandler = (AxisLabelEventHandler)Delegate.Combine(this.axisLabelHandler, value);
			}
		}
		public event PointLabelEventHandler GetPointLabel
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.getPointLabelHandler = (PointLabelEventHandler)Delegate.Remove(this.getPointLabelHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.getPointLabelHandler = (PointLabelEventHandler)Delegate.Combine(this.getPointLabelHandler, value);
			}
		}
		public event PaintMarkerEventHandler PrePaintMarker
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.paintMarkerHandler = (PaintMarkerEventHandler)Delegate.Remove(this.paintMarkerHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.paintMarkerHandler = (PaintMarkerEventHandler)Delegate.Combine(this.paintMarkerHandler, value);
			}
		}
		/// <summary>
		/// Kept in a separate field from PrePaintMarker, so each event has its own subscribers.
		/// </summary>
		public event PaintMarkerEventHandler PaintMarker
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.paintMarkerHandler2 = (PaintMarkerEventHandler)Delegate.Remove(this.paintMarkerHandler2, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.paintMarkerHandler2 = (PaintMarkerEventHandler)Delegate.Combine(this.paintMarkerHandler2, value);
			}
		}
		public event ConditionalAttributesEventHandler ConditionalAttributesCallback
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.conditionalAttributesHandler = (ConditionalAttributesEventHandler)Delegate.Remove(this.conditionalAttributesHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.conditionalAttributesHandler = (ConditionalAttributesEventHandler)Delegate.Combine(this.conditionalAttributesHandler, value);
			}
		}
		public event CommandUIEventHandler InternalCommand
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.commandUiHandler = (CommandUIEventHandler)Delegate.Remove(this.commandUiHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.commandUiHandler = (CommandUIEventHandler)Delegate.Combine(this.commandUiHandler, value);
			}
		}
		/// <summary>
		/// Stored in commandUiUpdateHandler, distinct from the field backing InternalCommand.
		/// </summary>
		public event CommandUIEventHandler UserCommand
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.commandUiUpdateHandler = (CommandUIEventHandler)Delegate.Remove(this.commandUiUpdateHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.commandUiUpdateHandler = (CommandUIEventHandler)Delegate.Combine(this.commandUiUpdateHandler, value);
			}
		}
		public event ChangedByUserEventHandler ChangedByUser
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.changedByUserHandler = (ChangedByUserEventHandler)Delegate.Remove(this.changedByUserHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.changedByUserHandler = (ChangedByUserEventHandler)Delegate.Combine(this.changedByUserHandler, value);
			}
		}
		public event AxisEventHandler UserScroll
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.axisHandler = (AxisEventHandler)Delegate.Remove(this.axisHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.axisHandler = (AxisEventHandler)Delegate.Combine(this.axisHandler, value);
			}
		}
		/// <summary>
		/// Backed by layoutHandler and raised through OnUserZoom.
		/// </summary>
		public event EventHandler UserZoom
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.layoutHandler = (EventHandler)Delegate.Remove(this.layoutHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.layoutHandler = (EventHandler)Delegate.Combine(this.layoutHandler, value);
			}
		}
		public event UserZoomingEventHandler UserZooming
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.userZoomingHandler = (UserZoomingEventHandler)Delegate.Remove(this.userZoomingHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.userZoomingHandler = (UserZoomingEventHandler)Delegate.Combine(this.userZoomingHandler, value);
			}
		}
		/// <summary>
		/// Hidden from the property grid and from IntelliSense, yet still subscribable.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public event EventHandler AttributesChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.attributesChangedHandler = (EventHandler)Delegate.Remove(this.attributesChangedHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.attributesChangedHandler = (EventHandler)Delegate.Combine(this.attributesChangedHandler, value);
			}
		}
		/// <summary>
		/// Each On method below invokes its handlers synchronously only when AllowEvents is true
		/// and at least one handler is attached. Changes handlers make to e are therefore visible
		/// to the caller once the method returns.
		/// </summary>
		protected internal void OnPrePaint(CustomPaintEventArgs e)
		{
			if (this.AllowEvents && this.customPaintHandler != null)
			{
				this.customPaintHandler(this, e);
			}
		}
		protected internal void OnPostPaint(CustomPaintEventArgs e)
		{
			if (this.AllowEvents && this.customPaintOverlayHandler != null)
			{
				this.customPaintOverlayHandler(this, e);
			}
		}
		protected internal void OnGetAxisLabel(AxisLabelEventArgs e)
		{
			if (this.AllowEvents && this.axisLabelHandler != null)
			{
				this.axisLabelHandler(this, e);
			}
		}
		protected internal void OnGetPointLabel(PointLabelEventArgs e)
		{
			if (this.AllowEvents && this.getPointLabelHandler != null)
			{
				this.getPointLabelHandler(this, e);
			}
		}
		protected internal void OnPrePaintMarker(PaintMarkerEventArgs e)
		{
			if (this.AllowEvents && this.paintMarkerHandler != null)
			{
				this.paintMarkerHandler(this, e);
			}
		}
		protected internal void OnPaintMarker(PaintMarkerEventArgs e)
		{
			if (this.AllowEvents && this.paintMarkerHandler2 != null)
			{
				this.paintMarkerHandler2(this, e);
			}
		}
		protected internal void OnUserScroll(AxisEventArgs e)
		{
			if (this.AllowEvents && this.axisHandler != null)
			{
				this.axisHandler(this, e);
			}
		}
		protected internal void OnUserZoom(EventArgs e)
		{
			if (this.AllowEvents && this.layoutHandler != null)
			{
				this.layoutHandler(this, e);
			}
		}
		protected internal void OnUserZooming(UserZoomingEventArgs e)
		{
			if (this.AllowEvents && this.userZoomingHandler != null)
			{
				this.userZoomingHandler(this, e);
			}
		}
		protected internal void OnInternalCommand(CommandUIEventArgs e)
		{
			if (this.AllowEvents && this.commandUiHandler != null)
			{
				this.commandUiHandler(this, e);
			}
		}
		protected internal void OnUserCommand(CommandUIEventArgs e)
		{
			if (this.AllowEvents && this.commandUiUpdateHandler != null)
			{
				this.commandUiUpdateHandler(this, e);
			}
		}
		protected internal void OnChangedByUser(ChangedByUserEventArgs e)
		{
			if (this.AllowEvents && this.changedByUserHandler != null)
			{
				this.changedByUserHandler(this, e);
			}
		}
		protected internal void OnConditionalAttributes(ConditionalAttributesEventArgs e)
		{
			if (this.AllowEvents && this.conditionalAttributesHandler != null)
			{
				this.conditionalAttributesHandler(this, e);
			}
		}
		protected internal void OnAttributesChanged(EventArgs e)
		{
			if (this.AllowEvents && this.attributesChangedHandler != null)
			{
				this.attributesChangedHandler(this, e);
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeBackColor()
		{
			// Written only when the color was set explicitly rather than taken from the ambient
			// source.
			return !this.backColorAmbient.IsFromAmbient;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeForeColor()
		{
			return !this.foreColorAmbient.IsFromAmbient;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializePlotAreaColor()
		{
			return !this.plotAreaColorAmbient.IsFromAmbient;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetPlotAreaColor()
		{
			// Assigning Color.Empty through the property is what ShouldSerializePageColor-style
			// checks treat as unset.
			this.PlotAreaColor = Color.Empty;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeBorder()
		{
			// Any border that is not an ImageBorder is serialized. An ImageBorder is serialized
			// for any type other than value 18; with type 18, only when its own color needs
			// serializing.
			DravoTec.WinForms.Adornments.ImageBorder imageBorder = this.frame.Border as DravoTec.WinForms.Adornments.ImageBorder;
			if (imageBorder == null)
			{
				return true;
			}
			if (imageBorder.Type != (DravoTec.WinForms.Adornments.ImageBorderType)18)
			{
				return true;
			}
			return imageBorder.ShouldSerializeColor();
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetBorder()
		{
			((IAdornmentHost)this).OnAdornmentDirty(true, true);
			this.ApplyDefaultBorder();
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeBackground()
		{
			// Mirrors ShouldSerializeBorder: a non-gradient background, or a gradient type other
			// than 1, is written; with type 1 it is written only if either end color needs
			// serializing.
			DravoTec.WinForms.Adornments.GradientBackground gradientBackground = this.frame.Background as DravoTec.WinForms.Adornments.GradientBackground;
			if (gradientBackground == null)
			{
				return true;
			}
			if (gradientBackground.Type != (DravoTec.WinForms.Adornments.GradientType)1)
			{
				return true;
			}
			if (gradientBackground.ShouldSerializeColorFrom())
			{
				return true;
			}
			return gradientBackground.ShouldSerializeColorTo();
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetBackground()
		{
			((IAdornmentHost)this).OnAdornmentDirty(true, true);
			this.ApplyDefaultBackground();
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializePageColor()
		{
			// An empty page color counts as the default, matching ResetPageColor.
			return !this.pageColor.IsEmpty;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetPageColor()
		{
			this.PageColor = Color.Empty;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeSeries()
		{
			// Series are written only when HasActiveMultiFlags is true and the DontSerializeSeries
			// flag is clear.
			if (this.HasActiveMultiFlags())
			{
				return (this.InternalFlag & ChartState.DontSerializeSeries) == ChartState.None;
			}
			return false;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializePoint()
		{
			// Null and empty collections are both treated as default and not written.
			return this.pointAttributes != null && this.pointAttributes.Count != 0;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeTitles()
		{
			// Titles follow the same null-or-empty rule as point attributes.
			return this.titleCollection != null && this.titleCollection.Count != 0;
		}
	}
}
