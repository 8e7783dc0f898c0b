/*
 * Holds the settings of one chart series: gallery type, Y and X axis, pane, stacking, visibility,
 * colour and marker options. They are stored as attribute codes on top of PointAttributes and
 * resolved through FallBackAttributes when the series sets none of its own. The host wires an
 * instance in through SetAmbient, SetIndex and SetOwner. SetAmbient re-resolves a stored gallery
 * and turns axis positions kept as Point values into live axis objects of the Chart. SetGallery
 * and RemoveAttribute keep the gallery attribute and its cached type, extended type and index in
 * step, and Apply copies them into another attributes object when its gallery changes.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;

using System;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
    /// <include file='Includes/SeriesAttributes.xml' path='Docs/Class[@name="SeriesAttributes"]/*'/>
    [System.ComponentModel.TypeConverter(typeof(DravoTec.WinForms.Internal.InstanceDescriptorConverter))]
    public class SeriesAttributes : PointAttributes, DravoTec.WinForms.Internal.IRequiresIndex, DravoTec.WinForms.Internal.IRequiresAmbient, ICollectionOwner, IDisposable, ILegendBoxItem, DravoTec.WinForms.Internal.IPersistable
    {
        /// <summary>
        /// Owning collection, set through SetOwner. While it is null, Text changes are not
        /// forwarded and BringToFront and SendToBack throw.
        /// </summary>
        private IConditionalCollection m_collection;
        /// <summary>
        /// Gallery type cached for this series. When it is null, GalleryType, GalleryTypeEx and
        /// GalleryIndex all read from FallBackAttributes instead, so this field decides whether the
        /// other two cached gallery fields are used at all.
        /// </summary>
        private DravoTec.WinForms.Internal.IGalleryType m_galleryType;
        private DravoTec.WinForms.Internal.IGalleryTypeEx IGalleryTypex;
        /// <summary>
        /// Gallery index paired with m_galleryType, not the series position. It is -1 while no
        /// gallery of its own is cached.
        /// </summary>
        private int m_index;
        /// <summary>
        /// Position the series was created at. It is persisted as OriginalPosition and numbers the
        /// default name in ToString, and it stays -1 until an index is supplied.
        /// </summary>
        private int m_originalIndex;

        /// <include file='Includes/SeriesAttributes.xml' path='Docs/Member[@name="SeriesAttributes.ctor()"]/*'/>
        public SeriesAttributes()
        {
            // Both indexes start at -1, which is the state SetIndex checks before filling them in.
            this.m_index = -1;
            this.m_originalIndex = -1;
        }

        /// <include file='Includes/SeriesAttributes.xml' path='Docs/Member[@name="SeriesAttributes.ctor1(IAmbient, int)"]/*'/>
        protected internal SeriesAttributes(DravoTec.WinForms.Internal.IAmbient ambient, int index)
            : base(ambient)
        {
            // The gallery index starts empty, while the series position goes to Series and is also
            // remembered as the original position.
            this.m_index = -1;
            this.Series = index;
            this.m_originalIndex = index;
        }

        #region IRequiresAmbient implementation
        /// <include file='Includes/SeriesAttributes.xml' path='Docs/Member[@name="SeriesAttributes.SetAmbient(IAmbient)"]/*'/>
        void IRequiresAmbient.SetAmbient(DravoTec.WinForms.Internal.IAmbient ambient)
        {
            SetAmbient(ambient);

            // Get gallery attribute without attempting of lookup in FallBackAttributes
            {
                // The false argument reads only this series' own store and skips the fallback.
                // Passing null gallery types makes SetGallery ask the global fallback source to
                // create them for this gallery.
                object gallery = GetAttribute(DravoTec.WinForms.Internal.AttributeCode.Gallery, false);
                if (gallery != null)
                    this.SetGallery((Gallery)gallery, (int)gallery, null, null);

                Chart chart = ambient as Chart;

                // A Y axis stored as a Point holds a pane number in X and an axis number in Y, and
                // is replaced by that live axis; for example, Point(1, 0) becomes
                // chart.Panes[1].Axes[0].
                object objAxisY = GetAttribute(DravoTec.WinForms.Internal.AttributeCode.AxisY, false);
                if (objAxisY is Point) {
                    Point pt = (Point) objAxisY;
                    SetAttribute(DravoTec.WinForms.Internal.AttributeCode.AxisY, chart.Panes[pt.X].Axes[pt.Y]);
                }
                
                object objAxisX = GetAttribute(DravoTec.WinForms.Internal.AttributeCode.AxisX, false);

                // For the X axis only the Y coordinate is used, as an index into chart.AxesX;
                // Point(0, 2) becomes chart.AxesX[2].
                if (objAxisX is Point) {
                    Point pt = (Point) objAxisX;
                    SetAttribute(DravoTec.WinForms.Internal.AttributeCode.AxisX, chart.AxesX[pt.Y]);
                }

            }
        }
        #endregion

        #region IRequiresIndex implementation
        /// <include file='Includes/SeriesAttributes.xml' path='Docs/Member[@name="SeriesAttributes.SetIndex(int)"]/*'/>
        void IRequiresIndex.SetIndex(int index)
        {
            // Only the first index is taken: a position or original position that is already set
            // is kept.
            if (base.Series == -1)
                Series = index;
            if (m_originalIndex == -1)
                m_originalIndex = index;
        }
        #endregion

        #region ICollectionOwner implementation
        void ICollectionOwner.SetOwner(IConditionalCollection owner)
        {
            m_collection = owner;
        }
        #endregion

        #region IDisposable implementation
        /// <include file='Includes/SeriesAttributes.xml' path='Docs/Member[@name="SeriesAttributes.Dispose()"]/*'/>
        protected override void Dispose()
        {
            try
            {
                // The gallery type is released before the base disposes, and the finally block
                // runs base.Dispose even if the release throws.
                PersistenceHelper.Release(m_galleryType);
                this.m_galleryType = null;
                this.IGalleryTypex = null;
            }
            finally
            {
                base.Dispose();
            }
        }

        /// <summary>
        /// Routes IDisposable callers to the protected override, so both paths share one cleanup.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.Dispose();
        }
	#endregion

        #region IPersistable implementation
        void IPersistable.Serialize(bool saving, DravoTec.WinForms.Internal.IPersistBase persist)
        {
            // The original index goes under the key OriginalPosition, with the current Series as
            // the other argument, ahead of the remaining attributes.
            persist.Serialize("OriginalPosition", ref this.m_originalIndex, Series);
            SerializeAttributes(saving, persist);
        }
        #endregion

        internal DravoTec.WinForms.Internal.IGalleryType GalleryType
        {
            get
            {
                // Uses this series' own gallery type when one is cached, otherwise the fallback's.
                if (m_galleryType != null)
                    return m_galleryType;
                return FallBackAttributes.galleryType;
            }
        }

        internal DravoTec.WinForms.Internal.IGalleryTypeEx GalleryTypeEx
        {
            get
            {
                // Tests m_galleryType, not IGalleryTypex, so the extended type comes from this
                // series exactly when the base type does, even if the stored extended type is
                // null.
                if (m_galleryType != null)
                    return this.IGalleryTypex;
                return FallBackAttributes.galleryTypeEx;
            }
        }

        internal DravoTec.WinForms.Internal.GalleryProp TypeProp
        {
            get {
                // Properties for the current gallery index, looked up on whichever gallery type
                // GalleryType chose.
                return GalleryType.GetProperties(GalleryIndex);
            }
        }

        internal int RequiredSeries
        {
            get {
                return GalleryType.GetNumSeries(GalleryIndex);
            }
        }

        internal int GetSeriesPaintCount()
        {
            // The gallery may report a separate paint count under NumSeriesPaint. Any result that
            // is not an int, including null, falls back to RequiredSeries.
            object plotSeries = GalleryType.GetAttr(GalleryIndex, DravoTec.WinForms.Internal.GalleryAttribute.NumSeriesPaint, null,  null);
            if (plotSeries is int)
                return (int)plotSeries;
            else
                return RequiredSeries;
        }

        internal int GalleryIndex
        {
            get
            {
                // Uses the same test as GalleryType, so the index always belongs to the type
                // actually in use.
                if (m_galleryType != null)
                    return this.m_index;
                return FallBackAttributes.galleryIndex;
            }
        }

        internal void SetGallery(Gallery value, int index, DravoTec.WinForms.Internal.IGalleryType iGalleryType, DravoTec.WinForms.Internal.IGalleryTypeEx IGalleryTypeex)
        {
            // Without a supplied gallery type, the global fallback source creates both the type
            // and the extended type for the value, and these overwrite the parameters.
            if (iGalleryType == null)
            {
                GlobalAttributes global = (GlobalAttributes)FallBackAttributes.source;
                global.CreateGalleryType(value, out iGalleryType, out IGalleryTypeex);
            }
            // The caches change only when SetAttribute returns true, so otherwise the previous
            // type, extended type and index stay in place.
            if (SetAttribute(DravoTec.WinForms.Internal.AttributeCode.Gallery, value))
            {
                this.IGalleryTypex = IGalleryTypeex;
                this.m_galleryType = iGalleryType;
                this.m_index = index;
            }
        }

        internal bool ValidateGallery
        {
            get
            {
                DravoTec.WinForms.Internal.IContainerX container = Ambient as DravoTec.WinForms.Internal.IContainerX;
                // True only in design mode when the container asks for series galleries to be
                // validated. The Gallery setter passes it on.
                return Ambient.DesignMode && container.ValidateSeriesGallery;
            }
        }

        protected internal override bool SetAttribute(DravoTec.WinForms.Internal.AttributeCode attributeCode, object attributeValue) 
        {
            // Text is mirrored into the owning collection under this series' number before it is
            // stored, and the value is cast to string.
            if (this.m_collection != null && attributeCode == DravoTec.WinForms.Internal.AttributeCode.Text)
                this.m_collection.SetSeriesText(Series, (string)attributeValue);

            return base.SetAttribute(attributeCode, attributeValue);
        }

        protected internal override bool RemoveAttribute(DravoTec.WinForms.Internal.AttributeCode attributeCode)
        {
            // deleting Text clears the series name in the owning collection
            if (this.m_collection != null && attributeCode == DravoTec.WinForms.Internal.AttributeCode.Text)
                this.m_collection.SetSeriesText(Series, string.Empty);

            // if Gallery is deleted, clear the cached gallery type as well
            if (attributeCode == DravoTec.WinForms.Internal.AttributeCode.Gallery) {
                this.IGalleryTypex = null;
                m_galleryType = null;
                // -1 matches the state before any gallery was set, so the getters go back to the
                // fallback.
                this.m_index = -1;
            }

            return base.RemoveAttribute(attributeCode);
        }

        /// <exclude/>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override bool Apply(DravoTec.WinForms.Internal.AttributesBase attributes)
        {
            // The target's gallery is read before Apply so that a change can be detected
            // afterwards.
            Gallery original = attributes.gallery;
            bool result = base.Apply(attributes);
            // Gallery-derived fields are copied only when Apply returned true and the target's
            // gallery differs from before.
            if (result && original != attributes.gallery)
            {
                attributes.galleryTypeEx = this.GalleryTypeEx;
                attributes.galleryType = this.GalleryType;
                attributes.typeProp = this.TypeProp;
                // GalleryIndex matches GalleryType, so the fallback index is used when this series
                // has no gallery of its own.
                attributes.galleryIndex = this.GalleryIndex;
            }
            return result;
        }

        /// <include file='Includes/SeriesAttributes.xml' path='Docs/Member[@name="SeriesAttributes.ToString()"]/*'/>
        public override string ToString()
        {
            // A series with no position yet is shown as "New Series".
            if (Series == -1)
                return "New Series";
            // A non-empty Text wins over the numbered default name.
            string name = Text;
            if (!String.IsNullOrEmpty(name))
                return name;
            // else
            if (Ambient == null)
                return String.Format("Series #{0}", this.m_originalIndex + 1);
            else
                return String.Format(Ambient.Culture, Ambient.GetStringFromTable("LegMask.Series"), this.m_originalIndex + 1);
        }

        [NotifyParentProperty(true)]
        public Gallery Gallery
        {
            get
            {
                return (Gallery)GetAttribute(AttributeCode.Gallery, true);
            }
            set
            {
                // With an ambient, the change goes through GlobalAttributes.ApplyGalleryChange
                // together with the validation flag. Without one, only the attribute is stored and
                // no gallery type is cached.
                if (Ambient != null)
                {
                    GlobalAttributes global = (GlobalAttributes)FallBackAttributes.source;
                    global.ApplyGalleryChange(this, value, ValidateGallery);
                    return;
                }
                SetAttribute(AttributeCode.Gallery, value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public AxisX AxisX
        {
            get
            {
                return (AxisX)GetAttribute(AttributeCode.AxisX, true);
            }
            set
            {
                SetAttribute(AttributeCode.AxisX, value);
                // A new X axis needs values recalculated before painting.
                RequestRepaint(RepaintFlags.Recalculate | RepaintFlags.Paint);
            }
        }

        [NotifyParentProperty(true)]
        [TypeConverter(typeof(DravoTec.WinForms.Internal.AxisSelectionConverter))]
        public AxisY AxisY
        {
            get
            {
                return (AxisY)GetAttribute(AttributeCode.AxisY, true);
            }
            set
            {
                SetAttribute(AttributeCode.AxisY, value);
                // Unlike AxisX, a new Y axis also asks for the axes to be redrawn.
                RequestRepaint(RepaintFlags.Axes | RepaintFlags.Recalculate | RepaintFlags.Paint);
            }
        }

        [NotifyParentProperty(true)]
        [TypeConverter(typeof(DravoTec.WinForms.Internal.PanesSelectionConverter))]
        public Pane Pane
        {
            get
            {
                // Pane is not stored. It is derived from the Y axis, including an inherited one.
                AxisY axisY = (AxisY)GetAttribute(AttributeCode.AxisY, true);
                return axisY.Pane;
            }
            set
            {
                // Null removes this series' own Y axis, so the inherited axis and its pane apply
                // again.
                if (value == null)
                {
                    RemoveAttribute(AttributeCode.AxisY);
                    RequestRepaint(RepaintFlags.Axes | RepaintFlags.Recalculate | RepaintFlags.Paint);
                    return;
                }

                // Nothing is stored or repainted when the series' own Y axis already lies in that
                // pane.
                AxisY axisY = (AxisY)GetAttribute(AttributeCode.AxisY, false);
                if (axisY != null && axisY.Pane == value)
                    return;

                // Otherwise the series moves to the first axis of the chosen pane.
                axisY = value.Axes[0];
                SetAttribute(AttributeCode.AxisY, axisY);
                RequestRepaint(RepaintFlags.Axes | RepaintFlags.Recalculate | RepaintFlags.Paint);
            }
        }

        [NotifyParentProperty(true)]
        public bool Stacked
        {
            get
            {
                Stacked stacked = (Stacked)GetAttribute(AttributeCode.Stacked, true);
                // Any stacking mode other than No reads as true, and setting true always stores
                // Normal.
                return stacked != DravoTec.WinForms.Stacked.No;
            }
            set
            {
                SetAttribute(AttributeCode.Stacked, value ? DravoTec.WinForms.Stacked.Normal : DravoTec.WinForms.Stacked.No);
                // Stacking changes ask for stacking and values to be recomputed before painting.
                RequestRepaint(RepaintFlags.Stacking | RepaintFlags.Recalculate | RepaintFlags.Paint);
            }
        }

        [NotifyParentProperty(true)]
        public short MarkerStep
        {
            get
            {
                return (short)GetAttribute(AttributeCode.MarkerStep, true);
            }
            set
            {
                SetAttribute(AttributeCode.MarkerStep, value);
                RequestRepaint(RepaintFlags.Paint);
            }
        }

        [NotifyParentProperty(true)]
        [DefaultValue(true)]
        public bool Visible
        {
            get
            {
                bool visible = (bool)GetAttribute(AttributeCode.Visible, true);
                // A series in a hidden pane reports itself hidden even when its own flag is true.
                // The setter stores only the series flag.
                Pane pane = this.Pane;
                if (pane != null)
                    visible = visible && pane.Visible;
                return visible;
            }
            set
            {
                SetAttribute(AttributeCode.Visible, value);
                RequestRepaint(RepaintFlags.Axes | RepaintFlags.Legend | RepaintFlags.Visibility | RepaintFlags.Recalculate | RepaintFlags.Paint);
            }
        }

        [NotifyParentProperty(true)]
        public override Color Color
        {
            get
            {
                return (Color)GetAttribute(AttributeCode.Color, true);
            }
            set
            {
                // An empty Color is stored as null, not kept as a value.
                SetAttribute(AttributeCode.Color, value.IsEmpty ? null : value);
                RequestRepaint(RepaintFlags.Legend | RepaintFlags.Paint);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Font MarkerFont
        {
            get
            {
                return (Font)GetAttribute(AttributeCode.MarkerFont, true);
            }
            set
            {
                SetAttribute(AttributeCode.MarkerFont, value);
                RequestRepaint(RepaintFlags.Paint);
            }
        }

        public void BringToFront()
        {
            // Front means index 0 of the collection. Removing first keeps the series from being in
            // the collection twice.
            SeriesAttributesCollection collection = m_collection as SeriesAttributesCollection;
            if (collection == null)
                throw new InvalidOperationException(Chart.GetResourceString("ErrInvalidSeries"));
            collection.Remove(this);
            collection.Insert(0, this);
        }

        public void SendToBack()
        {
            SeriesAttributesCollection collection = m_collection as SeriesAttributesCollection;
            // Back means appended at the end of the collection.
            if (collection == null)
                throw new InvalidOperationException(Chart.GetResourceString("ErrInvalidSeries"));
            collection.Remove(this);
            collection.Add(this);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int OriginalPosition
        {
            get
            {
                return this.m_originalIndex;
            }
            set
            {
                this.m_originalIndex = value;
                // A new original position asks for the series order to be rebuilt.
                RequestRepaint(RepaintFlags.Reorder);
            }
        }

        public void DrawMarker(Graphics g, Point pt, int item, int radius, bool drawLine)
        {
            // Builds a one-off painter on the ambient chart, selects this series and, unless item
            // is -1, that point. The marker size is set from radius before GDI objects are
            // created, then one marker is drawn at pt and resources are released.
            MarkerPainter painter = new MarkerPainter(Ambient as Chart, false, true);
            painter.m_gx = new GraphicsEx(g);
            painter.InitializeRange(false);
            painter.m_currentSeries = Series;
            painter.SelectSeries(painter.m_currentSeries);
            if (item != -1)
            {
                painter.m_currentPoint = item;
                painter.SelectPoint(painter.m_currentSeries, item, true);
            }
            painter.m_attributesThis.markerSize = (short)radius;
            painter.CreateGDIObjects(false);
            painter.DrawSeriesMarker(pt.X, pt.Y, radius, 0, drawLine);
            painter.ReleaseResources();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeStacked()
        {
            // Stacked is serialized only when this series sets it itself, not when it inherits the
            // value.
            return GetAttribute(AttributeCode.Stacked, false) != null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeGallery()
        {
            // Gallery is serialized only when this series holds its own value.
            return GetAttribute(AttributeCode.Gallery, false) != null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeMarkerStep()
        {
            // MarkerStep is serialized only when this series holds its own value.
            return GetAttribute(AttributeCode.MarkerStep, false) != null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializeAxisY()
        {
            // Axis index 0 counts as the default, so only other Y axes are serialized.
            return this.AxisY.Index != 0;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ShouldSerializePane()
        {
            // Pane index 0 counts as the default, so only other panes are serialized.
            return this.Pane.Index != 0;
        }
    }
}
