/*
 * Implements a chart as a Windows Forms control. InitializeDefaults builds the sub-objects (frame,
 * margins, panes, axes, attributes, data, render context), and DisposeResources tears them down
 * after setting the Disposing and Disposed flags. Resources and the default palette are static and
 * loaded once per process under syncRoot. The chartStyles field is copied into
 * renderContext.m_chartStyleMask whenever it changes, and stateFlags tracks disposal and who owns
 * chartFont. Commands go through a lazily created CommandController. Layout runs through
 * UpdateChartBounds, which checks pending-update bits on the render context, and painting runs
 * through BeginPaintBar.
 */
namespace DravoTec.WinForms
{
  using DravoTec.WinForms.Adornments;
  using DravoTec.WinForms.Internal;
  using System;
  using System.Collections;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Drawing;
  using System.Globalization;
  using System.Media;
  using System.Resources;
  using System.Runtime.Serialization;
  using System.Security;
  using System.Windows.Forms;

  /// <summary>
  /// <b>Chart</b> represents the control itself.
  /// </summary>
  [Serializable(), LicenseProvider(typeof(DravoTecLicenseProvider)), DefaultProperty("AllSeries"), Designer("DravoTec.Designer.WinFormsDesigner," + Chart.DesignerAssemblyName)]
  public partial class Chart : System.Windows.Forms.Control, IDeserializationCallback, IFrameClient, IAdornmentHost, IContainerX, IDualData, IDataAmbient, IPaintDCHost, IPersistable, ISerializable, ISupportInitialize, IChartComponent
  {
    internal const int MinimumGap = 10;
    const int DefaultMargin = 15;
    internal const int DefaultWidth = 375;
    internal const int DefaultHeight = 250;
    internal const Gallery DefaultStartGallery = Gallery.Gantt;
    internal const string DefaultMaskName = "Mask.Default";
    internal const int SuppressPaintFlag = 0x800000;
    /// <summary>
    /// The <see cref="Chart"/> control initially enters this <see cref="Gallery"/> type when instantiating it without setting any property.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public const Gallery DefaultGallery = Gallery.Lines;

    /// <summary>
    /// A numeric value that represents a hidden number in the <see cref="DataGrid"/> or when exported.
    /// </summary>
    public const double Hidden = 1e+108;

    internal const ChartState DefaultStateFlags = ChartState.Default;
    internal const string DesignerAssemblyName = "DravoTec.Designer, Version=7.0.4770.21933";

    /// <summary>
    /// Each constant casts a fixed number to an enum type, and the rest of the class tests against
    /// the constant name, not the number.
    /// </summary>
    const SmoothFlags DefaultSmoothing = (SmoothFlags)11;
    const ElementColor BackColorElement = (ElementColor)0;
    const ElementColor PlotAreaColorElement = (ElementColor)2;
    const ElementColor ForeColorElement = (ElementColor)11;
    const RepaintFlags FontRepaintFlags = (RepaintFlags)1052719;
    const RepaintFlags GalleryRepaintFlags = (RepaintFlags)131072;
    const Internal.PaintBar PaintBarBackground = (Internal.PaintBar)2;
    const Internal.PaintBar PaintBarBorder = (Internal.PaintBar)8;
    const Internal.PaintBar PaintBarNoClip = (Internal.PaintBar)128;
    /// <summary>
    /// The mask is the sum of PaintBarTransparent (65536) and one more bit (131072). BeginPaintBar
    /// turns on full paint only when the masked bits equal PaintBarTransparent exactly, so having
    /// the other bit set as well turns full paint off.
    /// </summary>
    const Internal.PaintBar PaintBarTransparencyMask = (Internal.PaintBar)196608;
    const Internal.PaintBar PaintBarTransparent = (Internal.PaintBar)65536;
    /// <summary>
    /// Both constants are bits tested in renderContext.m_pendingUpdates by UpdateChartBounds. The
    /// recalc bit is handled before the bounds bit.
    /// </summary>
    const int PendingRecalc = 4096;
    const int PendingBounds = 16;

    /// <summary>
    /// InitializeDefaults points both fields at the same DataValues instance.
    /// </summary>
    DataValues dataValues, dataSnapshot;
    DataSourceSettings dataSourceSettings;
    Margins chartMargins;
    ChartStyles chartStyles;
    AllowChanges allowChanges;
    SmoothFlags antialiasingFlags;
    bool isLoading;
    AmbientColor backColorAmbient, plotAreaColorAmbient, foreColorAmbient;
    Color pageColor;
    Internal.Palette palette;
    AxesStyle axesStyle;
    /// <summary>
    /// Holds the Disposing, Disposed and UserFont bits. UserFont decides whether chartFont is
    /// passed to PersistenceHelper.DisposeFont as a font the chart does not own.
    /// </summary>
    ChartState stateFlags;
    string templateName;
    FileContents fileContentsValue, templateFileContents;
    AmbientCulture ambientCulture;
    Attributes3D attributes3D;
    RuntimeLicense license;
    /// <summary>
    /// Shared by every Chart instance and filled once by EnsureResourcesLoaded; GetResource reads
    /// resourceSet only.
    /// </summary>
    static ResourceManager resourceManager;
    static ResourceSet resourceSet;
    ResourceSet resourceSet2;
    IAdornment adornment;
    AxisXCollection axesX;
    GlobalAttributes globalAttributes;
    SeriesAttributesCollection seriesAttributes;
    PointAttributesCollection pointAttributes;
    TitleCollection titleCollection;
    PaneCollection panes;
    HighlightAttributes highlightAttributes;
    ConditionalAttributesCollection conditionalAttributes;
    RandomData randomData;
    PersonalizeAttributes personalizeAttributes;
    ExtensionCollection extensionCollection;
    Printer printer;
    Font chartFont;
    LegendBox legendBox;
    DataGrid dataGrid;
    IFrame frame;
    CommandCollection commands;
    ToolBar toolBar, secondaryToolBar;
    CommandController commandDispatcher;
    string[] paletteNames;
    Hashtable propertyTable;
    int codePage;
    CallbackState callbackState;
    /// <summary>
    /// Process-wide cache read through DefaultPalette, so every chart starts with the same Palette
    /// instance.
    /// </summary>
    static Internal.Palette cachedDefaultPalette;
    static string[] cachedPaletteNames;
    ILegendItemCollection[] legendItemCollections;
    CustomPaintEventHandler customPaintHandler;
    CustomPaintEventHandler customPaintOverlayHandler;
    AxisLabelEventHandler axisLabelHandler;
    PointLabelEventHandler getPointLabelHandler;
    PaintMarkerEventHandler paintMarkerHandler;
    PaintMarkerEventHandler paintMarkerHandler2;
    ConditionalAttributesEventHandler conditionalAttributesHandler;
    CommandUIEventHandler commandUiHandler;
    CommandUIEventHandler commandUiUpdateHandler;
    ChangedByUserEventHandler changedByUserHandler;
    AxisEventHandler axisHandler;
    EventHandler layoutHandler;
    UserZoomingEventHandler userZoomingHandler;
    EventHandler attributesChangedHandler;
    int initDepth;
    ChartSurface chartContext;
    Size exportImageSize;
    bool hasPendingLayout;
    Control backColorSource;
    EventHandler backColorChangedHandler;
    internal static PointAttributes linePointAttributes, barPointAttributes, areaPointAttributes, piePointAttributes;
    ProcessUrlEventHandler processUrlHandler;
    HitTestEventHandler hitTestHandler, hitTestHandlerSecondary, hitTestHandlerTertiary, hitTestHandlerQuaternary, hitTestHandlerQuinary;
    GetTipEventHandler getTipHandler;
    PointLabelEventHandler dataChangedByUserHandler;

    /// <summary>
    /// This method is for internal purposes only.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static IFrame CreateFrame(IFrameClient client)
    {
      // Builds a new frame for the given client on each call and caches nothing, the same way
      // InitializeDefaults builds the chart's own frame.
      return new DockableFrame(client);
    }

    internal static void EnsureResourcesLoaded()
    {
      // Double-checked locking: the outer test skips the lock once loading is done, and the inner
      // test stops two threads that both passed the outer test from loading twice.
      if (resourceManager == null)
      {
        lock (syncRoot)
        {
          if (resourceManager == null)
          {
            string ns = typeof(Chart).Namespace;
            // The resource base name is "Res." followed by the namespace that declares Chart.
            ResourceManager manager = CreateResourceManager("Res." + ns, null);
            // The invariant-culture set is created if needed and may fall back to parent cultures;
            // LicenseHelper receives the same set.
            resourceSet = manager.GetResourceSet(CultureInfo.InvariantCulture, true, true);
            LicenseHelper.SetResourceSet(resourceSet);
            // resourceManager is stored last, so its null test covers the whole block, including
            // the resourceSet assignment.
            resourceManager = manager;
          }
        }
      }
    }

    internal static object GetResource(string name, bool throwOnMissing)
    {
      // Uses only the static resourceSet, so EnsureResourcesLoaded has to run before this for the
      // set to be filled.
      return PersistenceHelper.GetResource(resourceSet, name, throwOnMissing);
    }

    static Internal.Palette DefaultPalette
    {
      get
      {
        // Same double-checked pattern as EnsureResourcesLoaded; the palette named "Default" is
        // created once and then shared.
        if (cachedDefaultPalette == null)
        {
          lock (syncRoot)
          {
            if (cachedDefaultPalette == null)
              cachedDefaultPalette = new Internal.Palette("Default");
          }
        }
        return cachedDefaultPalette;
      }
    }

    internal void InitializeDefaults()
    {
      chartMargins = new Margins(this);
      frame = new DockableFrame(this);
      attributes3D = new Attributes3D(this);
      // The render context has to exist before SetChartStyles and renderContext.Initialize,
      // because both use it.
      renderContext = new ChartRenderContext(this);

      fileContentsValue =
        FileContents.Default;
      templateFileContents =
        FileContents.Template;
      panes = new PaneCollection(this);
      axesX = new AxisXCollection(this);
      globalAttributes = new GlobalAttributes(this);
      // Starts the global attributes in the Lines gallery, which matches DefaultGallery.
      globalAttributes.ActivateGalleryType(DravoTec.WinForms.Gallery.Lines,
        1, null, null, true);
      palette = DefaultPalette;
      allowChanges = AllowChanges.Default;
      SetChartStyles(ChartStyles.Default);
      antialiasingFlags = DefaultSmoothing;
      // The live data and the snapshot start out as one object.
      dataSnapshot = dataValues = new DataValues(this);
      renderContext.Initialize();
      axesStyle = AxesStyle.FlatFrame;
      chartFont = null;
      highlightAttributes = new HighlightAttributes(this);
      personalizeAttributes = new PersonalizeAttributes(this);
      ConvertPreferences();
      backColorAmbient = new AmbientColor(BackColorElement);
      plotAreaColorAmbient = new AmbientColor(PlotAreaColorElement);
      foreColorAmbient = new AmbientColor(ForeColorElement);
      ambientCulture = new AmbientCulture();
      ApplyDefaultBorder();
      ApplyDefaultBackground();
      LegendBox.Visible = true;
    }

    void DisposeResources()
    {
      // Setting Disposing first makes AddDockableBar skip frame.PostAdd for any bar added during
      // teardown.
      stateFlags |= ChartState.Disposing | ChartState.Disposed;
      if (resourceSet2 != null)
      {
        resourceSet2.Dispose();
        resourceSet2 = null;
      }
      // Uses the same ownership test as SetChartFont: the argument is true only when UserFont is
      // clear.
      PersistenceHelper.DisposeFont(ref chartFont, (stateFlags & ChartState.UserFont) == 0);
      if (globalAttributes != null)
        ((IDisposable)globalAttributes).Dispose();
      if (frame != null)
        frame.Dispose();
      if (adornment != null)
      {
        ((IDisposable)adornment).Dispose();
        adornment = null;
      }
      ResetState(ChartAction.Release);
      // The 3D engine is null-checked, but axesX and panes are disposed directly, so they must
      // already have been created by InitializeDefaults.
      if (renderContext.m_engine3D != null)
        ((IDisposable)renderContext.m_engine3D).Dispose();
      ((IDisposable)axesX).Dispose();
      ((IDisposable)panes).Dispose();
      PersistenceHelper.DisposeObject(toolBar);
      PersistenceHelper.DisposeObject(secondaryToolBar);
      PersistenceHelper.DisposeObject(legendBox);
      PersistenceHelper.DisposeObject(dataGrid);
      PersistenceHelper.DisposeObject(highlightAttributes);
      PersistenceHelper.DisposeObject(printer);
    }


    /// <summary>
    /// Allows nul-modal licenses in a secured environment.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void SetLicenseString(string licenseString)
    {
      RuntimeLicense dic;
      // Loading resources first also passes the resource set to LicenseHelper.
      EnsureResourcesLoaded();

      if (licenseString != null)
      {
        // A non-null key builds and caches a license only when none is cached yet; if one is
        // already cached, the new key is not applied. A null key clears the cache.
        dic = DravoTecLicenseProvider.CachedLicense;
        if (dic == null)
        {
          dic = new RuntimeLicense(typeof(Chart));
          dic.SetLicenseKey(licenseString);
          DravoTecLicenseProvider.CachedLicense = dic;
        }
      }
      else
        DravoTecLicenseProvider.CachedLicense = null;
    }

    static void ConfigureLicense(RuntimeLicense runtimeLicense, string licenseKey, LicenseFlags flags)
    {
      runtimeLicense.SetLicenseKey(licenseKey);
      // The new flags are ORed in, so flags requested earlier are kept.
      runtimeLicense.RequestedFlags = runtimeLicense.RequestedFlags | flags;

      // Validation runs only for a license with the subscription flag while the static pending
      // marker is set. Success clears the marker for all instances, and failure clears this
      // license's flags.
      if (runtimeLicense.HasSubscriptionFlag() && RuntimeLicense.ValidationPending)
      {
        if (runtimeLicense.TickValidation())
          RuntimeLicense.ValidationPending = false;
        else
          runtimeLicense.ClearFlags();
      }
    }

    internal RuntimeLicense License
    {
      get
      {
        return license;
      }
    }


    internal Internal.IFrame Frame
    {
      get
      {return frame;}
    }

    internal void SetChartFont(Font font)
    {
      // The old font goes through DisposeFont only when a different font is passed in. The test
      // reads UserFont before it is updated, so the previous font's ownership decides.
      if (chartFont != font)
        PersistenceHelper.DisposeFont(ref chartFont, (stateFlags & ChartState.UserFont) == 0);
      // A non-null font is recorded as user-supplied; null removes the font and clears UserFont.
      if (font != null)
      {
        chartFont = font;
        stateFlags |= ChartState.UserFont;
      }
      else
      {
        chartFont = null;
        stateFlags &= ~ChartState.UserFont;
      }
      InvalidateComponents(FontRepaintFlags);
    }

    internal void EnsureCommandDispatcher(bool attach)
    {
      // A newly created controller is always attached; an existing one is attached again only when
      // attach is true.
      if (commandDispatcher == null)
      {
        commandDispatcher = new CommandController();
        attach = true;
      }
      if (attach)
        commandDispatcher.Attach(this);
    }

    internal void InitializeCommands(bool create, bool showToolBar, bool showMenu)
    {
      // On the first call the command collection is created and building is forced with the
      // toolbar shown, whatever the arguments say; showMenu is passed through as given.
      if (commands == null)
      {
        commands = new CommandCollection();
        create = true;
        showToolBar = true;
      }
      if (create)
        BarVisibilityHelper.CreateCommands(this, showToolBar, showMenu);
    }

    internal void RequestRepaint(RepaintFlags flags)
    {
      // Only passes the flags to the dispatcher's UpdateCommandStates, and does nothing when no
      // dispatcher exists.
      if (commandDispatcher != null)
        commandDispatcher.UpdateCommandStates(flags);
    }

    internal void DispatchCommand(object sender, Internal.CommandsEventArgs e)
    {
      // Creates and attaches the dispatcher if it is missing, so the call below always has a
      // target.
      EnsureCommandDispatcher(false);
      commandDispatcher.OnCommandEvent2(sender, e);
    }

    internal void ApplyGalleryIndex(int seriesIndex, int command)
    {
      Gallery g;
      SeriesAttributes s;

      // Commands 29481 to 29500 map to gallery values 1 to 20, for example 29490 gives 29490 -
      // 29481 + 1 = 10. Any other command is cast directly.
      if (command >= 29481 && command <= 29500)
        g = (Gallery)(command - 29481 + 1);
      else
        g = (Gallery)command;

      // An index of -1 targets the global attributes, which get the gallery only through
      // ApplyGalleryChange. A specific series has its Gallery set first.
      if (seriesIndex == -1)
        s = globalAttributes;
      else
      {
        s = Series[seriesIndex];
        s.Gallery = g;
      }

      // When the change is not applied, command states are refreshed and a beep plays. A
      // SecurityException from the beep is caught so the refusal itself does not throw.
      if (!globalAttributes.ApplyGalleryChange(s, g, true))
      {
        RequestRepaint(GalleryRepaintFlags);
        try
        {
          SystemSounds.Beep.Play();
        }
        catch (SecurityException)
        {
        }
      }
    }

    void AddDockableBar(Internal.IDockableBar bar)
    {
      frame.Add(bar, IsDesignMode);
      // A bar added to a chart without the DoubleBuffer style has double buffering turned off too.
      if ((chartStyles & ChartStyles.DoubleBuffer) == 0)
        bar.BarEvent(Internal.BarEvent.SetDoubleBuffer, false);
      if ((stateFlags & ChartState.Disposing) == 0)
        frame.PostAdd(bar);
    }

    internal MarkerPainter BeginPaintBar(Internal.PaintBar paintBar, Internal.IGraphicsEx graphics)
    {
      if ((paintBar & PaintBarBackground) != 0)
      {
        // Extensions receive the graphics, the control rectangle, the printing flag and the two
        // logical scale values before the background is painted.
        if (extensionCollection != null)
          extensionCollection.InvokeOnExtensions(ExtensionKind.Paint, Internal.IPaintXMethod.PaintBackground, new object[] {graphics, (Rectangle)renderContext.m_rcControl, renderContext.IsPrinting, renderContext.m_nLogX, renderContext.m_nLogY});
        // A border painted with a full frame border adds PaintBarNoClip to the request.
        if ((paintBar & PaintBarBorder) != 0 && frame.FullBorder)
          paintBar |= PaintBarNoClip;
      }

      MarkerPainter mgr = new MarkerPainter(this, false, true);
      if ((paintBar & PaintBarTransparencyMask) == PaintBarTransparent)
        mgr.m_fullPaint = true;

      // For a full paint, the chart rectangle is stretched to the X axis's whole range: with min
      // 0, max 100 and 4 pixels per unit, the extent is 400, so right (or bottom on a vertical
      // axis) becomes left (or top) + 400. The saved rectangle is put back after painting.
      RECT savedChart = renderContext.m_rcChart;
      if (mgr.m_fullPaint)
      {
        Axis axis = AxisX;
        int extent = (int)((axis.ValidatedMax - axis.ValidatedMin) * axis.PixelsPerUnit);
        if (axis.IsHorizontal(renderContext))
          renderContext.m_rcChart.right = renderContext.m_rcChart.left + extent;
        else
          renderContext.m_rcChart.bottom = renderContext.m_rcChart.top + extent;
        renderContext.Recalculate();
      }

      mgr.m_wPaintBar = paintBar;
      mgr.m_gx = graphics;
      // The painter stays stored as activePainter after it is returned.
      activePainter = mgr;
      int nSeriesCount;
      mgr.Paint(frame, paintBar, out nSeriesCount);
      if (mgr.m_fullPaint)
        renderContext.m_rcChart = savedChart;
      return mgr;
    }

    void UpdateChartBounds(Internal.IGraphicsEx g, bool printing, ref Rectangle bounds)
    {
      bool yield = false;

      // Layout is skipped entirely while the frame's IgnoreLayout count is above zero.
      if(frame.IgnoreLayout > 0)
        return;
      // Without a caller's graphics, a temporary one is created here and disposed at the end.
      if(g == null)
      {
        yield = true;
        g = PersistenceHelper.CreateGraphics(this);
      }
      // Recalculation runs before layout, so the bounds step works on the recalculated values.
      if(((int)renderContext.m_pendingUpdates & PendingRecalc) != 0)
        RecalcLayoutPass(g, false);
      if(((int)renderContext.m_pendingUpdates & PendingBounds) != 0)
      {
        // An empty rectangle is replaced with the client rectangle, and because bounds is passed
        // by ref the caller sees the result.
        if(bounds.IsEmpty)
          bounds = GetClientRectangle();
        renderContext.Layout(g, printing, ref bounds);
      }
      if(yield)
        ((IDisposable)g).Dispose();
    }

    void ResetChartBounds()
    {
      Rectangle bounds = Rectangle.Empty;
      // Uses temporary graphics and the render context's current printing state.
      UpdateChartBounds(null, renderContext.IsPrinting, ref bounds);
    }

    private void UpdateChartBoundsWithGraphics(Internal.IGraphicsEx graphics, bool printing)
    {
      Rectangle bounds = Rectangle.Empty;
      UpdateChartBounds(graphics, printing, ref bounds);
    }

    private void SetChartStyles(ChartStyles styles)
    {
      chartStyles = styles;
      // Keeps the render context's style mask equal to chartStyles, and ApplyChartStyle below does
      // the same after it sets or clears a bit.
      renderContext.m_chartStyleMask = styles;
    }

    private void ApplyChartStyle(ChartStyles style, bool enable)
    {
      if(enable)
        chartStyles |= style;
      else
        chartStyles &= ~style;
      renderContext.m_chartStyleMask = chartStyles;
    }

    internal bool HasChartStyle(ChartStyles style)
    {
      // Returns true if any bit of the argument is set, so a combined argument passes when just
      // one of its flags is present; IsChangeAllowed works the same way.
      if((chartStyles & style) == 0)
        return false;
      return true;
    }

    internal bool IsChangeAllowed(AllowChanges change)
    {
      if((allowChanges & change) == 0)
        return false;
      return true;
    }

    internal SeriesAttributes GetSeriesAttributes(int index)
    {
      // Index -1 gives the global attributes. Otherwise a per-series entry wins, and the global
      // attributes provide one when there is none.
      if(index == -1)
        return globalAttributes;
      SeriesAttributes result = null;
      if(seriesAttributes != null)
        result = seriesAttributes.GetItemOrNull(index);
      if(result == null)
        result = globalAttributes.GetSeriesAttributes(index);
      return result;
    }

    internal void GetSeriesRange(int series, out int firstSeries, out int seriesCount)
    {
      // With several galleries active, series are walked in groups whose size is the gallery's
      // NumSeriesPaint value, or GetNumSeries when that value is not an int. With groups of 2 and
      // 3, series 3 lands in the group starting at 2 with count 3. If no group contains the
      // series, the result is -1 and 1.
      if (globalAttributes.HasMultiFlag(MultiFlag.Gallery) && HasActiveMultiFlags())
      {
        int start = 0;
        seriesCount = 1;
        firstSeries = -1;

        while (start < renderContext.m_seriesCount)
        {
          SeriesAttributes s = Series[start];
          IGalleryType galleryType = s.GalleryType;
          int galleryIndex = s.GalleryIndex;
          object paintCount = galleryType.GetAttr(galleryIndex, GalleryAttribute.NumSeriesPaint, null, null);

          int n;
          if (paintCount is int)
            n = (int)paintCount;
          else
            n = galleryType.GetNumSeries(galleryIndex);

          if (start + n > series)
          {
            seriesCount = n;
            firstSeries = start;
            return;
          }
          start += n;
        }
        return;
      }

      SeriesAttributes attributes = globalAttributes;
      // The per-series entry is used if present; otherwise the global attributes give the paint
      // count.
      if (seriesAttributes != null)
        attributes = seriesAttributes.GetItemOrNull(series) ?? globalAttributes;

      seriesCount = attributes.GetSeriesPaintCount();
      if (seriesCount == 1)
      {
        firstSeries = series;
        return;
      }

      // The series is rounded down to the start of its group: series 7 with a count of 3 gives 7 /
      // 3 = 2 groups, so firstSeries is 6.
      int chunks = series / seriesCount;
      firstSeries = chunks * seriesCount;
    }

    /// <summary>
    /// Prefixes the name with the namespace of ChartResource and a dot.
    /// </summary>
    internal static string QualifyResourceName(string name)
    {return typeof(ChartResource).Namespace + "." + name;}
  }
}
