/*
 * Holds the chart-wide attribute set: an attribute store, a reusable per-series view, a cache of
 * gallery-type objects indexed by gallery number, and the point-label organizer. A gallery change
 * goes from the Gallery setter through SetAttribute into ApplyGalleryChange. That method gets or
 * builds a type via CreateGalleryType and decides whether the change covers a group of series or
 * the whole chart. ActivateGalleryType then switches the gallery, and SetAttributes mirrors the
 * result into the store before a repaint. Serialize saves or loads the store in one of two formats
 * chosen by SaveToVci and reactivates the loaded gallery. internalChangeCount marks internal
 * changes so SetAttribute neither prompts nor removes overrides.
 */
namespace DravoTec.WinForms
{
	using DravoTec.WinForms.Internal;
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing.Drawing2D;
	using DravoTec.WinForms.Adornments;
	using DravoTec.WinForms.Galleries;

	/// <summary>
	/// Passes -1 as the series index; GetAttribute and ApplyGalleryChange also use -1 to mean the
	/// chart-wide scope rather than one series.
	/// </summary>
	public sealed class GlobalAttributes : SeriesAttributes, IDisposable, IPersistable {
		/// <summary>
		/// Galleries numbered 1 to 20 are built in and cached at slot gallery - 1, so gallery 1 is
		/// slot 0 and gallery 20 is slot 19; larger numbers come from chart extensions.
		/// </summary>
		private const int BuiltInGalleryCount = 20;

		/// <summary>
		/// Bits of the attributes flags word that the element-based format writes as named
		/// booleans: the first two at top level, the other three inside the Border element.
		/// </summary>
		private const uint HorizontalBit = 512u;
		private const uint MultipleColorsBit = 65536u;
		private const uint VisibleBit = 67108864u;
		private const uint UseForLinesBit = 1u;
		private const uint BetweenSegmentsBit = 33554432u;

		/// <summary>
		/// Flag sets handed to the persistence helper when writing the gallery-type cache and an
		/// extension gallery's own attributes object.
		/// </summary>
		private const ObjFlags GalleryArrayFlags = (ObjFlags)544;
		private const ObjFlags GalleryAttributesFlags = (ObjFlags)64;

		/// <summary>
		/// Property masks compared between old and new gallery types: group bits can widen a change
		/// to the whole chart, axis bits add an axis repaint, and stack bits add a stacked repaint.
		/// </summary>
		private const GalleryProp GroupProps = (GalleryProp)4096;
		private const GalleryProp AxisProps = (GalleryProp)268439552;
		private const GalleryProp StackProps = (GalleryProp)16;

		/// <summary>
		/// Repaint flag sets that ApplyGalleryChange and the property setters OR together before
		/// calling Repaint.
		/// </summary>
		private const RepaintFlags GalleryChangeRepaint = (RepaintFlags)2031664;
		private const RepaintFlags AxisChangeRepaint = (RepaintFlags)4111;
		private const RepaintFlags OrientationRepaint = (RepaintFlags)524288;
		private const RepaintFlags GlobalGalleryRepaint = (RepaintFlags)32768;
		private const RepaintFlags StackedChangeRepaint = (RepaintFlags)2097152;
		private const RepaintFlags HorizontalRepaint = (RepaintFlags)2031679;
		private const RepaintFlags StackedRepaint = (RepaintFlags)2097184;
		private const RepaintFlags MultipleColorsRepaint = (RepaintFlags)4912;

		/// <summary>
		/// Backing store read by GetAttribute and by every property here; Initialize creates it,
		/// and it must exist before AttachChart runs.
		/// </summary>
		private AttributesBase attributes;
		/// <summary>
		/// Single shared view that GetSeriesAttributes retargets on every call, so a caller cannot
		/// hold two series views at once.
		/// </summary>
		private SeriesAttributes seriesAttributes;
		private Chart chart;
		/// <summary>
		/// Created lazily by StoreGalleryType or replaced by Serialize; it can be null until then,
		/// which CreateGalleryType checks before looking it up.
		/// </summary>
		private IGalleryType[] galleryTypes;
		/// <summary>
		/// Nesting counter raised around internal activations; while it is above zero, SetAttribute
		/// skips the design-time prompt and the removal of per-series values.
		/// </summary>
		private int internalChangeCount;
		/// <summary>
		/// Whether SetAttribute may show its design-time confirmation box; Initialize sets it to
		/// true.
		/// </summary>
		private bool warnOfGalleryChange;
		/// <summary>
		/// Created lazily by the PointLabelOrganizer getter or restored by Serialize, so it may
		/// still be null when AttachChart passes it on.
		/// </summary>
		private PointLabelOrganizer pointLabelOrganizer;

		/// <summary>
		/// Initialize must come first because AttachChart writes the axes into the store that
		/// Initialize creates.
		/// </summary>
		internal GlobalAttributes(Chart chart) : base(chart, -1) {
			this.Initialize(chart);
			this.AttachChart(chart);
		}
		/// <summary>
		/// Builds a fresh store with defaults: the Wingdings marker font, point-label border width
		/// 1, a Link bound to the ambient, and gallery None.
		/// </summary>
		internal void Initialize(IAmbient ambient) {
			attributes = new AttributesBase();
			attributes.source = this;
			seriesAttributes = new SeriesAttributes(ambient, -1);
			attributes.markerFont = new System.Drawing.Font("Wingdings", 8, GraphicsUnit.Point);
			attributes.pointLabels.borderWidth = 1;
			attributes.link = new Link(this, Ambient, Ambient.HasEvent);
			attributes.gallery = Gallery.None;
			this.warnOfGalleryChange = true;
		}
		/// <summary>
		/// Points the store's axes at the chart's own axis objects and passes the organizer the
		/// chart as its ambient.
		/// </summary>
		internal void AttachChart(Chart chart) {
			this.chart = chart;
			attributes.axisX = this.chart.AxisX;
			attributes.axisY = this.chart.AxisY;
			AmbientUtils.SetAmbient(this.pointLabelOrganizer, chart);
		}
		internal AttributesBase Attributes {
			get {
				return attributes;
			}
		}
		/// <summary>
		/// Releases base resources, then the shared series view and both fonts, and drops the
		/// gallery-type cache; the two font calls differ only in their last argument.
		/// </summary>
		void IDisposable.Dispose() {
			base.Dispose();
			if (seriesAttributes != null) {
				((IDisposable)seriesAttributes).Dispose();
			}
			PersistenceHelper.DisposeFont(ref attributes.pointLabels.font, false);
			PersistenceHelper.DisposeFont(ref attributes.markerFont, true);
			galleryTypes = null;
		}
		/// <summary>
		/// Serves both directions: getObjectData true saves and false loads. Each persistBase call
		/// is given the current value, and its result is stored back, so one statement covers both
		/// cases. FileContents bits select which sections take part.
		/// </summary>
		void IPersistable.Serialize(bool getObjectData, IPersistBase persistBase) {
			FileContents contents;
			uint flags;
			flags = 0;
			contents = (FileContents)persistBase.FileContents;
			if ((contents & FileContents.ColorsAndStyles) != 0) {
				// Without SaveToVci, the whole flags word and the border and line objects
				// serialize themselves. With it, single bits become named booleans, and border and
				// line fields become child elements.
				if ((persistBase.Flags & PersFlags.SaveToVci) == 0) {
					attributes.flags = (AttributesFlags)persistBase.Serialize(null, attributes.flags, AttributesFlags.None);
					// The multi mask is stored only when series or per-point attributes are part
					// of the contents.
					if ((contents & (FileContents.SeriesAttributes|FileContents.PerPointAttributes)) != 0) {
						attributes.multiMask = (MultiFlag)persistBase.Serialize(null, attributes.multiMask, default(MultiFlag));
					}
					attributes.border.Serialize(getObjectData, persistBase);
					attributes.borderEffect = (BorderEffect)persistBase.Serialize(null, attributes.borderEffect, BorderEffect.Dark);
					attributes.line.Serialize(getObjectData, persistBase);
				}
				else {
					// Works on a local copy so each SerializeFlag can set or clear one bit. The
					// copy is written back once both elements are done; bits inside an element
					// that does not open keep their current value.
					flags = (uint)attributes.flags;
					flags = PersistenceHelper.SerializeFlag(persistBase, "Horizontal", flags, HorizontalBit, false, true);
					flags = PersistenceHelper.SerializeFlag(persistBase, "MultipleColors", flags, MultipleColorsBit, false, true);
					if (persistBase.OpenElement("Border")) {
						persistBase.Serialize("Width", ref attributes.border.width, 1);
						persistBase.Serialize("Color", ref attributes.border.color);
						attributes.border.dashStyle = (DashStyle)persistBase.Serialize("Style", attributes.border.dashStyle, DashStyle.Solid);
						attributes.borderEffect = (BorderEffect)persistBase.Serialize("Effect", attributes.borderEffect, BorderEffect.Dark);
						flags = PersistenceHelper.SerializeFlag(persistBase, "Visible", flags, VisibleBit, true, false);
						flags = PersistenceHelper.SerializeFlag(persistBase, "UseForLines", flags, UseForLinesBit, false, true);
						flags = PersistenceHelper.SerializeFlag(persistBase, "BetweenSegments", flags, BetweenSegmentsBit, false, true);
						persistBase.CloseElement();
					}
					if (persistBase.OpenElement("Line")) {
						persistBase.Serialize("Width", ref attributes.line.width, 2);
						attributes.line.dashStyle = (DashStyle)persistBase.Serialize("Style", attributes.line.dashStyle, DashStyle.Solid);
						attributes.line.startCap = (LineCap)persistBase.Serialize("StartCap", attributes.line.startCap, LineCap.Flat);
						attributes.line.endCap = (LineCap)persistBase.Serialize("EndCap", attributes.line.endCap, LineCap.Flat);
						persistBase.CloseElement();
					}
					attributes.flags = (AttributesFlags)flags;
				}
				// Color and fill mode are written in both formats.
				persistBase.Serialize("Color", ref attributes.color);
				attributes.fillMode = (FillMode)persistBase.Serialize("FillMode", attributes.fillMode, FillMode.Solid);
			}
			// Point labels are handled whenever their element opens, independent of the contents
			// bits.
			if (persistBase.OpenElement("PointLabels")) {
				attributes.pointLabels.Serialize(getObjectData, persistBase);
				persistBase.CloseElement();
			}
			if ((contents & FileContents.General) != 0) {
				// The whole cache array is written or restored here and may be null.
				galleryTypes = (IGalleryType[])persistBase.Serialize("GalleryArray", galleryTypes, null, GalleryArrayFlags);
				persistBase.Serialize("Volume", ref attributes.volume, 75);
				persistBase.Serialize("MarkerSize", ref attributes.markerSize, 3);
				attributes.markerShape = (MarkerShape)persistBase.Serialize("MarkerShape", attributes.markerShape, MarkerShape.Marble);
				attributes.barShape = (BarShape)persistBase.Serialize("BarShape", attributes.barShape, BarShape.Rectangle);
				persistBase.Serialize("Picture", ref attributes.image);
				attributes.link = Link.SerializeLink(persistBase, attributes.link);
				attributes.stacked = (Stacked)persistBase.Serialize("Stacked", attributes.stacked, Stacked.No);
				persistBase.Serialize("MarkerStep", ref attributes.markerStep, 1);
				Gallery gallery;
				// A text format leaves out a gallery equal to its default (Lines), so a load starts
				// from that default rather than from the None that Initialize leaves.
				gallery = (Gallery)persistBase.Serialize("Gallery", (Enum)(getObjectData ? attributes.gallery : Gallery.Lines), Gallery.Lines);
				// On load this can replace an organizer that the getter had already created.
				pointLabelOrganizer = (PointLabelOrganizer)persistBase.Serialize("PointLabelOrganizer", pointLabelOrganizer, "PointLabelOrganizer", default(ObjFlags));
				IGalleryType galleryType;
				galleryType = null;
				// Only extension galleries (numbers above 20) carry their own index and attributes
				// object. For built-in galleries galleryType stays null, and ActivateGalleryType
				// receives null.
				if ((int)gallery > BuiltInGalleryCount) {
					if ((persistBase.Flags & PersFlags.SaveToVci) == 0) {
						persistBase.Serialize("GalleryIndex", ref attributes.galleryIndex, 0);
						attributes.galleryType = (IGalleryType)persistBase.Serialize("GalleryAttributes", attributes.galleryType, null, GalleryAttributesFlags);
					}
					galleryType = attributes.galleryType;
				}
				// On load, the counter keeps SetAttribute quiet while the loaded gallery is
				// activated. isLoading true also skips the extended-type Activate notifications.
				// The active type and each other cached type then receive this object's ambient.
				if (!getObjectData) {
					++internalChangeCount;
					this.ActivateGalleryType(gallery, (int)gallery, galleryType, galleryType as IGalleryTypeEx, true);
					AmbientUtils.SetAmbient(attributes.galleryType, Ambient);
					--internalChangeCount;
					int i;
					IGalleryType[] arrGalleryTypes;
					IGalleryType storedType;
					arrGalleryTypes = galleryTypes;
					// The null check in the condition skips the loop when no cache was stored.
					for (i = 0 ; arrGalleryTypes != null && i < arrGalleryTypes.Length ; i++) {
						storedType = arrGalleryTypes[i];
						if (storedType != attributes.galleryType) {
							AmbientUtils.SetAmbient(storedType, this.Ambient);
						}
					}
				}
			}
		}
		/// <exclude/>
		internal MultiFlag MultiMask {
			// A bit set here makes SetAttribute warn for the matching code and stops
			// ComputeHorizontal from forcing the horizontal layout.
			get {
				return Attributes.multiMask;
			}
			set {
				Attributes.multiMask = value;
			}
		}
		/// <exclude/>
		protected internal override object GetAttribute(AttributeCode attributeCode, bool fallback) {
			// With fallback, the value comes from the base fallback chain with both indices -1 and
			// this object; otherwise it is read straight from the store.
			if (fallback) {
				return base.GetAttributeFromFallback(attributeCode, -1, -1, this);
			}
			else {
				return attributes.GetAttribute(attributeCode);
			}
		}

		/// <exclude/>
		protected internal override bool SetAttribute(AttributeCode attributeCode, object attributeValue){
			// Returns false only when the design-time user declines, leaving the store unchanged.
			// If chart.RemoveAttribute reports true, the whole MultiMask is reset to zero, not
			// only the bit for this code. Internal changes and designer-output initialization
			// bypass both steps.
			if (this.internalChangeCount == 0 && chart.IsInitializingFromDesignerOutput == false) {
				if (Ambient.DesignMode && this.warnOfGalleryChange && this.HasMultiFlag(AttributesBase.AttributeCodeToMultiFlag(attributeCode))) {
					string sMessage = string.Format(Ambient.Culture, Ambient.GetStringFromTable("ChangeGlobalProp"),attributeCode); 
					string sCaption = Ambient.GetStringFromTable("Warning");
					DialogResult res1 = System.Windows.Forms.MessageBox.Show(sMessage, sCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1,chart.GetMessageBoxOptions());
					if(res1 != DialogResult.Yes) {
						return false;
					}
				}
				if (chart.RemoveAttribute(attributeCode)) {
					MultiMask = 0;
				}
			}
			attributes.SetAttribute(attributeCode,attributeValue);
			return true;
		}

		/// <summary>
		/// Outside loading, the current extended type is deactivated before the switch.
		/// GalleryTypeEx is read again after SetGallery, so the second call activates the new type.
		/// SetAttributes mirrors the new state into the store in between.
		/// </summary>
		internal void ActivateGalleryType(Gallery gallery, int galleryIndex, IGalleryType galleryType, IGalleryTypeEx galleryTypeEx, bool isLoading) {
			if (!isLoading && this.GalleryTypeEx != null) {
				this.GalleryTypeEx.Activate(galleryIndex, false, -1, chart);
			}
			this.SetGallery(gallery, galleryIndex, galleryType, galleryTypeEx);
			this.SetAttributes();
			if (!isLoading && this.GalleryTypeEx != null) {
				this.GalleryTypeEx.Activate(galleryIndex, true, -1, chart);
			}
		}
		
		/// <summary>
		/// Caches a type at slot gallery - 1, creating the 20-slot array on first use, so gallery
		/// must be 1 to 20. With activate it switches to the type without the extended Activate
		/// notifications that ActivateGalleryType sends.
		/// </summary>
		internal void StoreGalleryType(Gallery gallery, IGalleryType galleryType, bool activate) {
			if (galleryTypes == null) {
				galleryTypes = new IGalleryType[BuiltInGalleryCount];
			}
			AmbientUtils.SetAmbient(galleryType, this.Ambient);
			galleryTypes[(int)gallery - 1] = galleryType;
			if (activate) {
				this.SetGallery(gallery, (int)gallery, galleryType, galleryType as IGalleryTypeEx);
				this.SetAttributes();
			}
		}

		/// <summary>
		/// Copies the active gallery state from the base object into the store and must run after
		/// SetGallery so the copied values are the new ones.
		/// </summary>
		private void SetAttributes() {
			Attributes.galleryType = this.GalleryType;
			Attributes.galleryTypeEx = this.GalleryTypeEx;
			Attributes.galleryIndex = (int)this.Gallery;
			Attributes.typeProp = this.TypeProp;
		}

		// reuses the gallery type already stored for the gallery, otherwise creates a new one
		internal void CreateGalleryType(Gallery gallery, out IGalleryType chartAttribute, out IGalleryTypeEx chartAttributeEx) {
			// A cache hit is returned without storing it again. Several galleries share one class,
			// for example Pie and Doughnut both get a Pie, and unlisted galleries get a Bar. A
			// newly built type is cached but not activated.
			chartAttributeEx = null;
			if (gallery == this.attributes.gallery && this.GalleryType != null) {
				chartAttribute = this.GalleryType;
				chartAttributeEx = this.GalleryTypeEx;
				return;
			}
			if (galleryTypes != null) {
				chartAttribute = this.GetGalleryType(gallery);
				if (chartAttribute != null) {
					chartAttributeEx = chartAttribute as IGalleryTypeEx;
					return;
				}
			}
			switch (gallery)
			{
			case Gallery.Lines:
			case Gallery.Step:
				chartAttribute = new DravoTec.WinForms.Galleries.Line();
				break;
			case Gallery.Area:
				chartAttribute = new DravoTec.WinForms.Galleries.Area();
				break;
			case Gallery.Scatter:
				chartAttribute = new DravoTec.WinForms.Galleries.Scatter();
				break;
			case Gallery.Pie:
			case Gallery.Doughnut:
				chartAttribute = new DravoTec.WinForms.Galleries.Pie();
				break;
			case Gallery.Curve:
			case Gallery.CurveArea:
				chartAttribute = new DravoTec.WinForms.Galleries.Curve();
				break;
			case Gallery.Pareto:
				chartAttribute = new DravoTec.WinForms.Galleries.Pareto();
				break;
			case Gallery.HighLowClose:
			case Gallery.OpenHighLowClose:
			case Gallery.Candlestick:
				chartAttribute = new DravoTec.WinForms.Galleries.HighLow();
				break;
			case Gallery.Surface:
			case Gallery.Contour:
				chartAttribute = new DravoTec.WinForms.Galleries.Surface();
				break;
			case Gallery.Radar:
				chartAttribute = new DravoTec.WinForms.Galleries.Radar();
				break;
			case Gallery.Pyramid:
				chartAttribute = new DravoTec.WinForms.Galleries.Pyramid();
				break;
			case Gallery.Bubble:
				chartAttribute = new DravoTec.WinForms.Galleries.Bubble();
				break;
			case Gallery.Bar:
			case Gallery.Cube:
			case Gallery.Gantt:
			default:
				chartAttribute = new DravoTec.WinForms.Galleries.Bar();
				break;
			}
			this.StoreGalleryType(gallery, chartAttribute, false);
			chartAttributeEx = chartAttribute as IGalleryTypeEx;
		}

		/// <exclude/>
		internal bool ApplyGalleryChange(SeriesAttributes series, Gallery newGallery, bool changeSeries) {
			//
			// Activates gallery newGallery.
			// Returns true when there is potential change in gallery
			// which means chart should be repainted
			//
			IGalleryType newType;
			// Extension galleries come from chart.Extensions, which also supplies the index to
			// store; built-in galleries use their own number as index and go through
			// CreateGalleryType.
			IGalleryTypeEx newTypeEx;
			int galleryIndex;
			int numAvailable;
			int numRequired;
			GalleryProp newProp;
			int seriesIndex;
			newType = null;
			// During designer-output initialization the change never targets a series group.
			if (chart.IsInitializingFromDesignerOutput) {
				changeSeries = false;
			}
			if ((int)newGallery > BuiltInGalleryCount) {
				newType = chart.Extensions.GetGalleryType((int)newGallery, out galleryIndex);
			}
			else {
				galleryIndex = (int)newGallery;
			}
			numAvailable = 1;
			if (newType != null) {
				newTypeEx = newType as IGalleryTypeEx;
			}
			else {
				this.CreateGalleryType(newGallery, out newType, out newTypeEx);
			}
			numRequired = newType.GetNumSeries((int)newGallery);
			newProp = newType.GetProperties((int)newGallery);
			seriesIndex = series.Series;
			// Per-series checks: the extended type may veto, and the data must hold at least
			// numRequired series. A chart-wide change also needs a whole multiple, so 5 series
			// with a gallery needing 2 is refused because 5 % 2 is 1.
			if (changeSeries) {
				if (newTypeEx != null && !newTypeEx.CanActivate((int)series.Gallery, seriesIndex)) {
					return false;
				}
				if (seriesIndex != -1) {
					numAvailable = ((IDualData)chart).Data.Series;
				}
				else {
					numAvailable = ((IDualData)chart).RawData.Series;
				}
				if (numRequired > numAvailable) {
					return false;
				}
				if (seriesIndex == -1 && numAvailable % numRequired != 0) {
					return false;
				}
				// Widened to chart scope when the new type forbids mixing, or uses every series
				// while no extended type is active, or has group bits that differ from the active
				// type's.
				if ((newProp & GalleryProp.NoMulti) != 0
					|| (numRequired == numAvailable && this.GalleryTypeEx == null)
					|| (newProp & GroupProps) != (this.TypeProp & GroupProps)) {
					seriesIndex = -1;
				}
			}
			Gallery oldGallery;
			IGalleryType oldType;
			GalleryProp oldProp;
			RepaintFlags repaintFlags;
			// The old properties come from the series being changed; for the Gallery setter that
			// is this object, whose gallery the setter has just restored.
			oldGallery = series.Gallery;
			oldType = series.GalleryType;
			oldProp = oldType.GetProperties((int)oldGallery);
			repaintFlags = GalleryChangeRepaint;
			// Chart-wide: an axis repaint is added only when the axis bits differ, and no series
			// group is edited afterwards.
			if (seriesIndex == -1) {
				changeSeries = false;
				if ((oldProp & AxisProps) != (newProp & AxisProps)) {
					repaintFlags |= AxisChangeRepaint;
				}
				this.ActivateGalleryType(newGallery, galleryIndex, newType, newTypeEx, false);
			}
			// Walks back over neighbours that still hold the old gallery to find the first series
			// of the old group, at most numOld - 1 steps. Example: old type uses 3, seriesIndex is
			// 5, and series 4 and 3 match, so firstSeries becomes 3.
			if (changeSeries) {
				int numOld;
				int firstSeries;
				int i;
				numOld = oldType.GetNumSeries((int)oldGallery);
				firstSeries = seriesIndex;
				for (i = 1; i < numOld && i <= seriesIndex && chart.GetSeriesAttributes(seriesIndex - i).Gallery == oldGallery; i++) {
					firstSeries--;
				}
				if (firstSeries + numRequired > numAvailable) {
					return false;
				}
				// When the new type needs no more series than the old, the count rounds down to a
				// multiple. With old 3 and new 2, 3 - 3 % 2 gives 2 switched series, and the third
				// is reset below. Otherwise every series in the new span must still hold the old
				// gallery.
				if (numRequired <= numOld) {
					numRequired = numOld - numOld % numRequired;
				}
				else {
					int index;
					index = firstSeries;
					for (i = 0; i < numRequired; i++, index++) {
						if (chart.GetSeriesAttributes(index).Gallery != oldGallery) {
							return false;
						}
					}
				}
				for (i = 0; i < numRequired; i++) {
					chart.GetSeriesAttributes(firstSeries).SetGallery(newGallery, galleryIndex, newType, newTypeEx);
					firstSeries++;
				}
				// Leftover series of the old group revert to Lines with index 1 and no type
				// objects.
				for (; i < numOld; i++) {
					chart.GetSeriesAttributes(firstSeries).SetGallery(Gallery.Lines, 1, null, null);
					firstSeries++;
				}
			}
			else if (seriesIndex != -1) {
				series.SetGallery(newGallery, galleryIndex, newType, newTypeEx);
			}
			// When a group leaves XY mode while X data exists and the chart is XY, the global
			// gallery is switched as well, under the counter so SetAttribute stays quiet.
			if (changeSeries && chart.Data.X.HasData && (newProp & GalleryProp.XY) == 0 && (this.TypeProp & GalleryProp.XY) != 0) {
				++internalChangeCount;
				this.ActivateGalleryType(newGallery, galleryIndex, newType, newTypeEx, false);
				--internalChangeCount;
			}
			// Orientation is recomputed after every change, and a flip adds its own repaint bit.
			bool currentHorizontal;
			currentHorizontal = this.Ambient.ScaleInfo.m_bHorizontal;
			this.Ambient.ScaleInfo.m_bHorizontal = this.ComputeHorizontal();
			if (currentHorizontal != this.Ambient.ScaleInfo.m_bHorizontal) {
				repaintFlags |= OrientationRepaint;
			}
			// The global repaint bit is added whenever the change did not end up as a group edit.
			if (!changeSeries) {
				repaintFlags |= GlobalGalleryRepaint;
			}
			// Stacking repaint applies only to chart-wide changes on stacked charts whose stack
			// bits differ between old and new types.
			if (seriesIndex == -1 && attributes.stacked != Stacked.No && (oldProp & StackProps) != (this.GalleryType.GetProperties((int)newGallery) & StackProps)) {
				repaintFlags |= StackedChangeRepaint;
			}
			this.Ambient.Repaint(repaintFlags);
			this.Ambient.ReloadLegendBox();
			return true;
		}
		/// <exclude/>
		internal IGalleryType GetGalleryType(Gallery gallery) {
			// Reads slot gallery - 1, so the cache must exist and gallery must be 1 to 20.
			return galleryTypes[(int)gallery - 1];
		}
		/// <exclude/>
		internal bool ComputeHorizontal() {
			// The explicit Horizontal flag wins. Otherwise only a type marked AlwaysHorz makes the
			// chart horizontal, and only while the Gallery bit of MultiMask is clear.
			if (attributes.IsFlag(AttributesFlags.Horizontal)) {
				return true;
			}
			if ((attributes.typeProp & GalleryProp.AlwaysHorz) == 0) {
				return false;
			}
			return !HasMultiFlag(MultiFlag.Gallery);
		}
		/// <exclude/>
		internal bool HasMultiFlag(MultiFlag mask) {
			if ((this.MultiMask & mask) != 0) {
				return true;
			} else {
				return false;
			}
		}
		/// <exclude/>
		internal SeriesAttributes GetSeriesAttributes(int seriesIndex) {
			// Sets the index on the shared instance and returns it, so a later call retargets the
			// object already handed out.
			seriesAttributes.Series = seriesIndex;
			return seriesAttributes;
		}

		/// <exclude/>
		internal void SetGalleryActive(bool active) {
			// Only extended gallery types get the notification; plain types are skipped.
			if (GalleryTypeEx != null) {
				GalleryTypeEx.Activate(this.GalleryIndex, active,-1,chart);
			}
		}
		/// <exclude/>
		internal bool WarnOfGalleryChange {
			set {
				warnOfGalleryChange = value;
			}
			get {
				return warnOfGalleryChange;
			}
		}
		public override string ToString() {
			return "Global Attributes";
		}
		/// <summary>
		/// Only a real change updates the scale and repaints. The scale takes ComputeHorizontal's
		/// result, so setting false can still leave an AlwaysHorz chart horizontal.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
		public bool Horizontal {
			get {
				return attributes.IsFlag(AttributesFlags.Horizontal);
			}
			set {
				if (this.Horizontal != value) {
					attributes.SetFlag(AttributesFlags.Horizontal,value);
					this.Ambient.ScaleInfo.m_bHorizontal = this.ComputeHorizontal();
					base.Repaint(HorizontalRepaint);
				}
			}
		}
		/// <summary>
		/// Writes through SetAttribute so per-series handling and the design-time prompt apply as
		/// for other codes, then repaints.
		/// </summary>
		[ DefaultValue(Stacked.No) ]
		[ EldevexDescription("GlobalAttributes.Stacked") ]		
		[ NotifyParentProperty(true) ]
		public Stacked Stacked {
			get {
				return attributes.stacked;
			}
			set{
				if (attributes.stacked != value){
					SetAttribute(AttributeCode.Stacked,value);					
					base.Repaint(StackedRepaint);
				}
			}
		}
		/// <summary>
		/// Setting puts the old value back right after SetAttribute stores the new one, so
		/// ApplyGalleryChange still sees the old gallery as current. In design mode the random
		/// sample data is regenerated for the new gallery.
		/// </summary>
		[RefreshProperties(RefreshProperties.All) ]
		[ NotifyParentProperty(true) ]
		[ EldevexDescription("GlobalAttributes.Gallery") ]
		public Gallery Gallery {
			get {
				return attributes.gallery;
			}
			set {
				Gallery type;
				type = attributes.gallery;
				if (SetAttribute(AttributeCode.Gallery, value)) {
					attributes.gallery = type;
					this.ApplyGalleryChange(this, value, false);
					if (Ambient.DesignMode) {
						chart.RandomData.Update();
					}
				}
			}
		}
		/// <summary>
		/// The setter reloads the legend and repaints even when the value is unchanged.
		/// </summary>
		[ DefaultValue(false) ]
		[ EldevexDescription("GlobalAttributes.MultipleColors") ]
		[ NotifyParentProperty(true) ]
		public bool MultipleColors {
			get {
				return attributes.IsFlag(AttributesFlags.EachBar);
			}
			set{
				attributes.SetFlag(AttributesFlags.EachBar,value);
				Ambient.ReloadLegendBox();
				base.Repaint(MultipleColorsRepaint);
			}
		}
		
		/// <summary>
		/// Created on first read and given the chart as ambient; the designer writes its contents
		/// rather than the reference.
		/// </summary>
		[Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Content) ]
		public PointLabelOrganizer PointLabelOrganizer {
			get { 
				if (pointLabelOrganizer == null) {
					pointLabelOrganizer = new PointLabelOrganizer();
					AmbientUtils.SetAmbient(pointLabelOrganizer, chart);
				}
				return pointLabelOrganizer; 
			}
		}

		/// <summary>
		/// These redeclarations only hide inherited members from the designer and property grid;
		/// each accessor forwards to the base.
		/// </summary>
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public new string Text {
			get {
				return base.Text;
			}
			set {
				base.Text = value;
			}
		}

		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ Browsable(false) ]
		public new System.Drawing.Color Color {
			get {
				return base.Color;
			}
			set {
				base.Color = value;
			}
		}

		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ Browsable(false) ]
		public new System.Drawing.Color AlternateColor {
			get {
				return base.AlternateColor;
			}
			set {
				base.AlternateColor = value;
			}
		}

		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ Browsable(false) ]
		public new HatchStyle Pattern {
			get {
				return base.Pattern;
			}
			set {
				base.Pattern = value;
			}
		}

		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ Browsable(false) ]
		public new AxisX AxisX {
			get {
				return base.AxisX;
			}
			set {
				base.AxisX = value;
			}
		}

		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ Browsable(false) ]
		public new AxisY AxisY {
			get {
				return base.AxisY;
			}
			set {
				base.AxisY = value;
			}
		}

		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ Browsable(false) ]
		public new Pane Pane {
			get {
				return base.Pane;
			}
			set {
				base.Pane = value;
			}
		}

		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ Browsable(false) ]
		public new bool Visible {
			get {
				return base.Visible;
			}
			set {
				base.Visible = value;
			}
		}

		/// <summary>
		/// Designer code omits Lines, the default, and every gallery numbered 21 or above, which
		/// are the extension galleries.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool ShouldSerializeGallery() {
			Gallery gallery;
			gallery = attributes.gallery;
			return gallery != Gallery.Lines && ((int)gallery) < 21;
		}

		/// <summary>
		/// The ShouldSerialize methods here compare against the same defaults Serialize uses, such
		/// as marker step 1, marker size 3, volume 75 and pattern -1; an empty color counts as
		/// unset.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool ShouldSerializeMarkerStep() {
			return attributes.markerStep != 1;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool ShouldSerializeBarShape() {
			return attributes.barShape != BarShape.Rectangle;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool ShouldSerializeMarkerShape() {
			return attributes.markerShape != MarkerShape.Marble;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool ShouldSerializeMarkerSize() {
			return attributes.markerSize != 3;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool ShouldSerializePattern() {
			return attributes.pattern != (HatchStyle)(-1);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool ShouldSerializeFillMode() {
			return  attributes.fillMode != FillMode.Solid;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool ShouldSerializeVolume(){
			return  attributes.volume!=75;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool ShouldSerializeAlternateColor() {
			return !attributes.alternateColor.IsEmpty;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool ShouldSerializeColor() {
			return !attributes.color.IsEmpty;
		}
	}
}
