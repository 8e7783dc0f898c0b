/*
 * Part of the chart control that handles culture-aware resource lookup, answers adornment-host
 * callbacks for the top title and background, and saves or loads chart state. SerializeContents
 * runs one pass for both saving and loading, choosing sections from a FileContents mask that is
 * read from or written to the stream. Before the pass it sets a state bit and detaches global
 * attributes and extensions, so they stop reacting while fields are swapped. After a save they are
 * reattached. After a load, OnDeserialization rewires ambient and host links, reapplies
 * compaction, lays out and repaints, and this also reattaches.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.Serialization;
using System.Windows.Forms;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.Adornments;
namespace DravoTec.WinForms
{
	public partial class Chart:System.Windows.Forms.Control, 
		ISerializable, 
		IDeserializationCallback, 
		IFrameClient, 
		IAdornmentHost, 
		IContainerX,
		IDualData, 
		IDataAmbient, 
		IPaintDCHost,
		IPersistable,
		System.ComponentModel.ISupportInitialize,
		IChartComponent
	{
		/// <summary>
		/// Flags tested on persist.Flags: bit 1 keeps the current global attributes on load, and
		/// bit 2 marks a template pass, which skips the build header, license, string table and
		/// data.
		/// </summary>
		const PersFlags KeepGlobalAttributesPersFlag = (PersFlags)1;
		const PersFlags TemplatePersFlag = (PersFlags)2;
		const ObjFlags CollectionObjFlags = (ObjFlags)4;
		const ObjFlags AdornmentObjFlags = (ObjFlags)64;
		const ObjFlags MarginsObjFlags = (ObjFlags)128;
		const ObjFlags AmbientObjFlags = (ObjFlags)256;
		const SmoothFlags DefaultSmoothFlags = (SmoothFlags)11;
		/// <summary>
		/// On load, the bits of the stored state under this mask are copied into persist.Flags; on
		/// save they are cleared from stateFlags before it is written.
		/// </summary>
		const ChartState PersistedStateFlags = (ChartState)0xE0;
		/// <summary>
		/// On load, the low 16 bits of stateFlags come from the file and bits 16–30 keep their
		/// current values. For example, stored 0x00120034 and current 0x00560078 give 0x00560034.
		/// </summary>
		const ChartState LowStateMask = (ChartState)0xFFFF;
		const ChartState HighStateMask = (ChartState)0x7FFF0000;
		const ChartState SerializationState = (ChartState)0x800000;
		const RepaintFlags DeserializedRepaint = (RepaintFlags)0x5F10FF;
		const RepaintFlags TemplateRepaint = (RepaintFlags)0x200000;

        #region cultures

        /// <summary>
        /// The resource name passed in is qualified first, and lookups resolve against the assembly
        /// that contains Chart.
        /// </summary>
        internal static System.Resources.ResourceManager CreateResourceManager(string strName, System.Type type)
        {
            return new System.Resources.ResourceManager(QualifyResourceName(strName), typeof(Chart).Assembly, type);
        }

		/// <summary>
		/// Builds an invariant-culture key, for example "Chart1" gives "_Chart1_pers".
		/// </summary>
		internal static string GetPersistenceKey( string strChartXName )
		{
			return string.Format( CultureInfo.InvariantCulture, "_{0}_pers", strChartXName );
		}

		internal CultureInfo CultureResource
		{
			get
			{
				// An explicitly set culture wins; only when the culture still comes from the
				// ambient does lookup fall back to the thread's current UI culture.
				if( !ambientCulture.IsFromAmbient )
					return ambientCulture.Get( null );
				return CultureInfo.CurrentUICulture;
			}
		}

		/// <summary>
		/// Asks for the set in CultureResource, creating it if needed and trying parent cultures,
		/// so a missing specific culture falls back to a more general one.
		/// </summary>
		internal System.Resources.ResourceSet LoadResourceSet( string strName, System.Type type )
		{
			System.Resources.ResourceManager manager = CreateResourceManager( strName, type );
			return manager.GetResourceSet( CultureResource, true, true );
		}

		/// <summary>
		/// Loads the string resource set once and caches it; later calls reuse the cached set until
		/// the field is cleared.
		/// </summary>
		internal void EnsureResourceSet()
		{
			if( resourceSet2 == null )
				resourceSet2 = LoadResourceSet( "CfxStrings", null );
		}
        #endregion

		internal bool HasLicenseError
		{
			get { return license.RequestedFlags != 0; }
		}

		internal bool IsSerializing
		{
			get { return ( stateFlags & ChartState.n ) != 0; }
		}

        /// <summary>
        /// Only the Title element is answered, with the height of the top title measured on the
        /// given graphics; any other element, or no matching title, gives null.
        /// </summary>
        object IAdornmentHost.GetElementInfo(IGraphicsEx graphics, AdornmentElement mElement)
        {
            if( mElement != AdornmentElement.Title )
                return null;
            Title mTitle = this.GetTitleForElement( mElement );
            if( mTitle != null )
                return mTitle.GetHeight( graphics );
            return null;
        }

        /// <summary>
        /// Only Background is handled: a Color sets the ambient back color directly, and anything
        /// else is cast to ElementColor, so a value of another type throws InvalidCastException.
        /// </summary>
        void IAdornmentHost.SetElementInfo(AdornmentElement mElement, object value)
        {
            switch( mElement )
            {
                case AdornmentElement.Background:
                    if( value is Color )
                        backColorAmbient.Set( (Color)value );
                    else
                        backColorAmbient.Element = (ElementColor)value;
                    break;
            }
        }

        /// <summary>
        /// With a graphics object the title is painted into rc; with null it is only flagged.
        /// Either way it is handed to the frame to be shown.
        /// </summary>
        void IAdornmentHost.DrawElement(IGraphicsEx g, AdornmentElement mElement, ref Rectangle rc)
        {
            Title mTitle = this.GetTitleForElement( mElement );
            if( mTitle == null )
                return;
            if( g != null )
            {
                mTitle.Paint( new MarkerPainter( g ), null, ref rc, true, HighlightState.Normal );
                mTitle.Flags |= AdornmentFlags2.b;
            }
            else
                mTitle.Flags |= AdornmentFlags2.f;
            frame.AddObjectToShow( mTitle );
        }

        /// <summary>
        /// Nothing is filled until the frame exists; the fill uses the frame background with
        /// BackColor.
        /// </summary>
        void IAdornmentHost.PaintBackground(ref PaintInfo paintInfo, ref Rectangle rc, DockBorder border)
        {
            if( frame != null )
                PersistenceHelper.Fill( ref paintInfo, ref rc, frame.Background, BackColor );
        }

        IFrameAmbient IAdornmentHost.FrameAmbient
        {
            get { return this; }
        }

        /// <summary>
        /// Looks only for a top-docked title carrying the given flag, and returns null when there
        /// are no titles or the element is not Title.
        /// </summary>
        private Title GetTitleForElement(AdornmentElement mElement)
        {
            if( titleCollection == null )
                return null;
            if( mElement != AdornmentElement.Title )
                return null;
            return titleCollection.FindTitle( DockArea.Top, AdornmentFlags2.c );
        }

        /// <summary>
        /// Runs after binary deserialization and at the end of every load through
        /// SerializeContents. Global attributes are attached first, because the horizontal
        /// orientation and the legend reload read from them.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            globalAttributes.AttachChart( this );
            renderContext.m_bHorizontal = globalAttributes.ComputeHorizontal();
            ((IAmbient)this).ReloadLegendBox();
            AmbientUtils.SetAmbient( titleCollection, this );
            AmbientUtils.SetAmbient( dataValues, this );
            AmbientUtils.SetAmbient( seriesAttributes, this );
            AmbientUtils.SetAmbient( pointAttributes, this );
            AmbientUtils.SetAmbient( printer, this );
            AmbientUtils.SetAmbient( conditionalAttributes, this );
            AmbientUtils.SetAmbient( panes, this );
            AmbientUtils.SetAmbient( axesX, this );
            AmbientUtils.SetAmbient( dataGrid, this );
            AmbientUtils.SetAmbient( legendBox, this );
            AmbientUtils.SetAmbient( toolBar, this );
            AmbientUtils.SetAmbient( secondaryToolBar, this );
            AmbientUtils.SetAmbient( chartMargins, this );
            AmbientUtils.SetAmbient( attributes3D, this );
            SetAdornmentHost( adornment );
            SetAdornmentHost( frame.Border );
            SetAdornmentHost( frame.Background );
            if( dataSourceSettings != null )
                dataSourceSettings.SetChart( this );
            if( personalizeAttributes != null )
                personalizeAttributes.AttachChart( this );
            AttachGlobalAttributes();
            // A nonzero stored compaction factor is applied again, so the loaded data returns to
            // its compacted form.
            if( dataValues.CompactedBy != 0d )
                dataValues.Compact( dataValues.CompactedBy );
            ApplyDoubleBuffering();
            LayoutAndRepaint();
            if( conditionalAttributes != null )
                conditionalAttributes.Recalculate();
            // Follows layout and the conditional recalculation, so the invalidated components
            // repaint with the final values.
            InvalidateComponents( DeserializedRepaint );
        }

        private void SetAdornmentHost(IAdornment item)
        {
            if( item != null )
                item.Host = this;
        }

        void IPersistable.Serialize(bool saving, IPersistBase persist)
        {
            SerializeContents( saving, persist );
        }

        /// <summary>
        /// One routine serves both directions. Each persist.Serialize call that returns a value is
        /// assigned back, so the same line writes the field on save and replaces it on load.
        /// </summary>
        private void SerializeContents(bool saving, IPersistBase persist)
        {
            // The highest format build this code accepts. On load the value is overwritten with
            // the build read from the stream.
            int build = 10;
            bool isTemplate = ( persist.Flags & TemplatePersFlag ) != 0;
            // A stream the persist object will not start with this signature is rejected before
            // any state changes.
            if( !persist.Start( renderContext, "CFX7", 0 ) )
                throw new FormatException( LookupString( "InvalidFileFormat" ) );

            // Layout is held off for the whole pass; this counter is lowered again on the
            // version-error path and after all sections are done.
            frame.IgnoreLayout += 1;
            // A template save drops an empty conditional-attributes collection and reloads the
            // legend, so no empty section is written.
            if( saving && isTemplate && conditionalAttributes != null && conditionalAttributes.Count == 0 )
            {
                conditionalAttributes = null;
                ((IAmbient)this).ReloadLegendBox();
            }

            // Sets the serializing state bit, turns gallery handling off and detaches extensions,
            // so they do not react while fields are replaced.
            DetachGlobalAttributes();
            FileContents contents = (FileContents)persist.FileContents;
            // Templates carry no build number, code page, contents mask or state flags. Build then
            // stays 10, and the mask comes from persist.FileContents.
            if( !isTemplate )
            {
                persist.Serialize( "_Build", ref build, build );
                // Files from a newer build are refused. For example, a stored 11 raises the error
                // after layout and global attributes are restored.
                if( build > 10 )
                {
                    frame.IgnoreLayout -= 1;
                    AttachGlobalAttributes();
                    throw new FormatException( LookupString( "InvalidFileVersion" ) );
                }
                persist.Serialize( "CodePage", ref codePage, 0 );
                contents = (FileContents)persist.Serialize( null, contents, contents );
                // The mask read from the file is stored back on the persist object, so later reads
                // use what the file actually contains.
                if( !saving )
                    persist.FileContents = (int)contents;
                if( saving )
                {
                    stateFlags &= ~PersistedStateFlags;
                    stateFlags |= ChartState.b;
                }
                // The same call writes the current flags on save and returns the stored ones on
                // load.
                ChartState state = (ChartState)persist.Serialize( "InternalFlags", stateFlags, stateFlags );
                if( !saving )
                {
                    persist.Flags |= (PersFlags)( state & PersistedStateFlags );
                    stateFlags = ( state & LowStateMask ) | ( stateFlags & HighStateMask );
                }
            }
            // Lets nested objects check the build, such as the Zoom entry that needs build 2 or
            // later.
            persist.FileVersion = build;

            if( ( contents & FileContents.License ) != 0 && !isTemplate )
                SerializeLicense( saving, persist );

            // Each of the following blocks runs only when its FileContents bit is set, so a
            // partial file or template leaves the other fields untouched.
            if( ( contents & FileContents.General ) != 0 )
            {
                antialiasingFlags = (SmoothFlags)persist.Serialize( "Antialiasing", antialiasingFlags, DefaultSmoothFlags );
                templateFileContents = (FileContents)persist.Serialize( "TemplateMask", templateFileContents, FileContents.Template );
                chartMargins = (Margins)persist.Serialize( "Margins", chartMargins, "Margins", MarginsObjFlags );
                attributes3D = (Attributes3D)persist.Serialize( "View3D", attributes3D, "Attributes3D", 0 );
                axesStyle = (AxesStyle)persist.Serialize( "AxesStyle", axesStyle, AxesStyle.FlatFrame );
                SerializeFlags( saving, persist, isTemplate );
                persist.Serialize( "ToolTipFormat", ref templateName );
                personalizeAttributes = (PersonalizeAttributes)persist.Serialize( "Personalize", personalizeAttributes, "PersonalizeAttributes", 0 );
                if( !isTemplate )
                    SerializeStringTable( saving, persist );
                ambientCulture.Serialize( "Culture", saving, persist );
                highlightAttributes = (HighlightAttributes)persist.Serialize( "Highlight", highlightAttributes, "HighlightAttributes", AmbientObjFlags );
            }

            if( ( contents & FileContents.ColorsAndStyles ) != 0 )
            {
                backColorAmbient.Serialize( "BackColor", persist );
                plotAreaColorAmbient.Serialize( "PlotAreaColor", persist );
                foreColorAmbient.Serialize( "ForeColor", persist );
                persist.Serialize( "PageColor", ref pageColor );
                adornment = (IAdornment)persist.Serialize( "InsideBackObject", adornment, null, AdornmentObjFlags );
            }

            if( ( contents & FileContents.Fonts ) != 0 )
                persist.Serialize( "Font", ref chartFont );

            // After the data loads, the snapshot is taken and random data is attached to the new
            // values; this happens before the series section is synced to that snapshot.
            if( ( contents & FileContents.Data ) != 0 && !isTemplate )
            {
                dataValues = (DataValues)persist.Serialize( "Data", dataValues, "DataValues", 0 );
                randomData = (RandomData)persist.Serialize( "RandomData", randomData, "RandomData", 0 );
                if( !saving )
                {
                    dataSnapshot = dataValues;
                    if( randomData != null )
                        randomData.Attach( dataValues );
                }
                renderContext.ReloadData();
            }

            panes = (PaneCollection)persist.Serialize( "Panes", panes, "PaneCollection", CollectionObjFlags | AmbientObjFlags );
            axesX = (AxisXCollection)persist.Serialize( "AxesX", axesX, "AxisXCollection", CollectionObjFlags | AmbientObjFlags );

            if( ( contents & FileContents.ScrollZoomInfo ) != 0 && build >= 2 )
                persist.Serialize( "Zoom", ref isLoading, false );

            conditionalAttributes = (ConditionalAttributesCollection)persist.Serialize( "ConditionalAttributes", conditionalAttributes, "ConditionalAttributesCollection", CollectionObjFlags );

            // Unless the caller asked to keep them, existing global attributes are disposed and
            // reinitialized, so the load starts from defaults and not from the old settings.
            if( !saving && ( persist.Flags & KeepGlobalAttributesPersFlag ) == 0 )
            {
                PersistenceHelper.DisposeObject( globalAttributes );
                globalAttributes.Initialize( this );
            }
            globalAttributes = (GlobalAttributes)persist.Serialize( "AllSeries", globalAttributes, "GlobalAttributes", 0 );

            if( ( contents & FileContents.SeriesAttributes ) != 0 )
            {
                // A missing series collection is created and synced with the loaded data before
                // the stored entries are read into it.
                if( !saving && seriesAttributes == null && persist.CanSerialize( "series" ) )
                {
                    seriesAttributes = new SeriesAttributesCollection( this );
                    seriesAttributes.SyncWithData( dataSnapshot );
                }
                seriesAttributes = (SeriesAttributesCollection)persist.Serialize( "Series", seriesAttributes, "SeriesAttributesCollection", CollectionObjFlags );
            }

            if( ( contents & FileContents.PerPointAttributes ) != 0 )
            {
                // When conditional attributes exist, per-point attributes are not read or written,
                // and on load any existing ones are cleared.
                if( conditionalAttributes != null && conditionalAttributes.Count != 0 )
                {
                    if( !saving )
                        pointAttributes = null;
                }
                else
                {
                    if( !saving && pointAttributes == null && persist.CanSerialize( "Points" ) )
                        pointAttributes = new PointAttributesCollection( this );
                    pointAttributes = (PointAttributesCollection)persist.Serialize( "Points", pointAttributes, "PointAttributesCollection", CollectionObjFlags );
                }
            }

            if( ( contents & FileContents.Titles ) != 0 )
                titleCollection = (TitleCollection)persist.Serialize( "Titles", titleCollection, "TitleCollection", CollectionObjFlags );

            if( ( contents & FileContents.ColorsAndStyles ) != 0 )
                SerializePalette( saving, persist, isTemplate );

            if( ( contents & FileContents.PrinterInfo ) != 0 )
                printer = (Printer)persist.Serialize( "Printer", printer, "Printer", 0 );

            if( ( contents & FileContents.Extensions ) != 0 )
                SerializeExtensions( saving, persist, ( contents & FileContents.ReuseExtensions ) != 0 );

            if( ( contents & FileContents.DockableBars ) != 0 )
                SerializeLayout( saving, persist, isTemplate );

            if( ( contents & FileContents.DataBind ) != 0 )
                dataSourceSettings = (DataSourceSettings)persist.Serialize( "DataSourceSettings", dataSourceSettings, "DataSourceSettings", 0 );

            // The persist object is disposed here on both save and load, so callers must not use
            // it after this call.
            frame.IgnoreLayout -= 1;
            ((IDisposable)persist).Dispose();

            // A save only reattaches global attributes. A load goes through OnDeserialization
            // instead, which reattaches them itself.
            if( saving )
            {
                AttachGlobalAttributes();
                return;
            }

            ((IDeserializationCallback)this).OnDeserialization( null );
            // A template or a file without scale information also gets a scale-related
            // invalidation after the normal repaint.
            if( isTemplate || ( contents & FileContents.Scale ) == 0 )
                InvalidateComponents( TemplateRepaint );
        }

        /// <summary>
        /// Must be paired with AttachGlobalAttributes, which clears the serializing state bit and
        /// reverses these steps in the opposite order.
        /// </summary>
        private void DetachGlobalAttributes()
        {
            stateFlags |= ChartState.n;
            globalAttributes.SetGalleryActive( false );
            if( extensionCollection != null )
                extensionCollection.AttachToChart( null );
        }

        private void AttachGlobalAttributes()
        {
            stateFlags &= ~SerializationState;
            if( extensionCollection != null )
                extensionCollection.AttachToChart( this );
            globalAttributes.SetGalleryActive( true );
        }

        /// <summary>
        /// The key and the requested flags are passed to the persist object under empty names; the
        /// license fields themselves are not assigned from the results.
        /// </summary>
        private void SerializeLicense(bool saving, IPersistBase persist)
        {
            string licenseKey = license.LicenseKey;
            persist.Serialize( "", ref licenseKey );
            LicenseFlags flags = license.RequestedFlags;
            persist.Serialize( "", flags, default(LicenseFlags) );
        }
    }
}
