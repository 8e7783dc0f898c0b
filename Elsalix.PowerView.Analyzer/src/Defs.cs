/*
 * Declares the contracts that the analyzer's views, charts, tooltips, zoom and annotations are
 * built on, across two namespaces. IChartData is the central chart contract. It exposes the Chart,
 * the annotation tracker, the zoom and distance-measurement helpers, and axis lookups by number,
 * pixel or quantity. It also has methods that fill the axes with data and display it. The second
 * namespace declares the annotation types and the factory, formatter, bounds-projection and
 * coordinate-manager contracts that AnnotationTracker combines to place objects on a chart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Xml.Serialization;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using DravoTec.WinForms;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Used for get tip for connecting ITooltipContext implementors with their appropriate renderer, in the form of a New event being fired.
    /// No handlers are registered internaly
    /// </summary>
    interface ICanRequestExternalTooltip
    {
        event EventHandler<TooltipContextArgs> GetTip;
    }

    interface ICanRequestMeasurementUpdate
    {
        /// <summary>
        /// Carries the same TooltipContextArgs payload as GetTip; IChartData declares an event of
        /// the same name and type.
        /// </summary>
        event EventHandler<TooltipContextArgs> MarkersSet;
    }

    /// <summary>
    /// X and Y are zoomed through separate step methods, each taking a pixel value; ZoomOff and the
    /// Zoom setter cover the whole state.
    /// </summary>
    interface IChartZoomManager
    {
        /// <summary>
        /// True if Zoom is On, False if Zoom Off, Selectable.
        /// </summary>
        bool Zoom { get; set; }

        event EventHandler ZoomChanged;

        void ZoomInOneStepX(double pixelValue);
        void ZoomOutOneStepX(double pixelValue);

        void ZoomInOneStepY(double pixelValue);
        void ZoomOutOneStepY(double pixelValue);
        void ZoomOff();
    }

    /// <summary>
    /// Each tooltip is tied to one IChartData and shows whatever text was last set in TipText.
    /// </summary>
    interface IChartTooltip
    {
        IChartData ChartData { get; }

        string TipText { get; set; }

        void Show();

        void Hide();
    }

    /// <summary>
    /// A view is disposable and also a snapshot source; Init exists both with and without a parent
    /// container.
    /// </summary>
    interface IView : IDisposable, ViewSnapshots.IViewSnapshotSource
    {
        Control Control { get; }


        IEnumerable<Reports.ISimpleReportComponent> SimpleReportComponents { get; }

        bool IsDataSupported(DataNodeType dataNodeType);

        bool ContainsData { get; }


        void Init(IViewContainer parentContainer);

        void Init();

        void Clear();

        string Text { get; }

        void Update(IDataNodeView dataNodeView);
    }


    /// <summary>
    /// Gives views access to the shared command manager and snapshot manager.
    /// </summary>
    public interface IViewContainer
    {
        Presentation.Commands.ICommandManager CommandManager { get; }
        ViewSnapshots.IViewSnapshotManager SnapshotManager { get; }
    }

    /// <summary>
    /// The data handed to an ITooltipRenderer: the record node, the chart under the pointer and the
    /// chart's tip information.
    /// </summary>
    internal interface ITooltipContext
    {
        IDataNodeView RecordNode { get; }
        IChartData HoveredChartData { get; }
        ChartTipEventArgs ChartTipInfo { get; }
    }

    internal interface ITooltipRenderer : IDisposable
    {
        bool Update(ITooltipContext tooltipContext);
        void HideTooltip();
        void ShowTooltip();
    }
    /// <summary>
    /// Holds the min and max series values for an axis; UpdateMinMax takes them from another
    /// instance.
    /// </summary>
    public interface IAxisProperties : Elsalix.PowerView.PQ.IUniqueDeepCopy
    {
        int ActualAxisID { get; set; }
        double MinimumSeriesValue { get; set; }
        double MaximumSeriesValue { get; set; }

        void UpdateMinMax(IAxisProperties properties);
    }

    internal interface IDataToDisplay
    {
        System.Collections.IList DataToDisplay { get; }
    }

    /// <summary>
    /// Maps a point forward and back. AnnotationTracker uses a PixelToAxisProjection through this
    /// contract to turn pixel bounds into axis values.
    /// </summary>
    internal interface IAxisProjection
    {
        Point<double> GetProjection(Point<double> originalPosition);
        Point<double> GetInverseProjection(Point<double> projection);
    }

    /// <summary>
    /// Y axes are looked up either by pane number or by a pixel position.
    /// </summary>
    internal interface IPanesManager
    {
        int NumberOfPanes { get; }
        Axis GetYAxisByNumber(int no);
        Axis GetYAxisByPixel(int pixel);
    }

    /// <summary>
    /// Finds a sample index from either a double or a DateTime; GetTimeArray returns the values
    /// searched.
    /// </summary>
    public interface INearestPointIndex
    {
        int GetIndex(double current);
        double[] GetTimeArray();
        int GetIndex(DateTime current);
    }

    public interface ISupportAxisProperties
    {
        IAxisProperties Properties { get; }
    }

    public interface IGuiController
    {
        void OpenFile(string fileName);
        void OpenAsOnline(string fileName);
        void SetOnline(bool online);
        void CloseAll();
        void ActivateDocument(int p);
        DocumentParent GetActiveDocument();
    }

    public interface ICheckedNodesExportProvider
    {
        Presentation.Export.ExportFilter GetCurrentlyVisibleMeasurementsFilter();
    }

    internal delegate void PathChangedEventHandler(object sender, PathChangedEventArgs args);

    /// <summary>
    /// AnnotationTracker relies on Chart, ParentView, AnnotationTracker and FindAxisByQuantityUnit
    /// from this contract.
    /// </summary>
    internal interface IChartData : IDisposable
    {
        void AddHorizontalRegion(AxisRegionDefinition regionDefinition);
        void AddVerticalRegion(AxisRegionDefinition regionDefinition);
        event EventHandler<TooltipContextArgs> MarkersSet;
        List<ChannelAxis> ChannelAxisList { get; }
        IList GetXAxisRawData();
        string XAxisTitle { get; set; }
        Chart Chart { get; }
        ChartAnnotations.AnnotationTracker AnnotationTracker { get; }
        AxisZoomTracker AxisZoomTracker { get; }
        /// <summary>
        /// AnnotationTracker treats a null result as meaning there is no axis for the quantity, and
        /// skips that annotation.
        /// </summary>
        Axis FindAxisByQuantityUnit(ISupportQuantityUnit axisInfo);
        AxisChannelGroupingManager AxisChannelGroupingManager { get; }
        ChartEvents Events { get; }
        IChartZoomManager ChartZoomManager { get; }
        ViewSnapshots.IViewSnapshotSource ParentView { get; }
        ViewControls.IChartState CurrentState { get; }
        ChartDistanceMeasurement ChartDistanceMeasurement { get; }

        void SetTableHighlightRegions(IEnumerable<AxisHighlightDefinition> regions);

        #region Methods

        void Init(ViewOptions viewOptions);
        void PrepareForNewData();
        void AddToXAxis(IDataToDisplay timeAxis);
        void AddToYAxis(ChannelAxis chartAxis);
        void AddToYAxis(IDataToDisplay anyDisplayableData);
        void AddHorizontalLine(double value, Color color, string text, int width, DashStyle style);

        void AddVerticalLine(double value, Color color, string text, int width, DashStyle style);
        void AddVerticalLine(double value, Color color, string text, bool textVisibility, int width, DashStyle style);
        void DisplayGatheredData();

        Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement.ValueMeasurement GetMeasurementBySeriesNo(int no);
        ChannelAxis GetChannelBySeriesNo(int no);
        object GetXAxisData();

        #region Cursor Action zoom

        void RestoreZoom();

        #endregion Cursor Action zoom

        Axis GetYAxisByNumber(int id);
        Axis GetYAxisByPixel(int pixel);
        int GetPaneIdByPixel(int pixel);
        Axis GetXAxis();

        /// <summary>
        /// Same event type as AnnotationTracker.SnapshotDataChanged.
        /// </summary>
        event EventHandler<ViewSnapshots.SnapshotPropertyEventArgs> SnapshotDataChanged;

        #endregion Methods

        ISupportQuantityUnit GetQuantityInfoByAxisID(int axisID);

        void SetUpperYAxisLimit(int upper);

        void SetLowerYAxisLimit(int lower);
    }

    public interface IHarmonicsPopupSorter
    {
        List<PowerView.Presentation.TreeModel.MultipleIntervals> SortByHarmonicNumber(IReadOnlyCollection<PowerView.Presentation.TreeModel.MultipleIntervals> phaseIntervals);
    }

    #region Update presenter interfaces

    #endregion


}

namespace Elsalix.PowerView.Analyzer.ChartAnnotations
{
    /// <summary>
    /// Unknown is the first member, so it is the default value. AddMarker in AnnotationTracker
    /// keeps at most one entry each of Marker1 and Marker2 in a snapshot.
    /// </summary>
    public enum AnnotationType
    {
        Unknown,
        Balloon,
        TextBox,
        Rectangle,
        Circle,
        Arrow,
        Marker1,
        Marker2
    }

    internal interface IAnnotationFactory
    {
        /// <summary>
        /// AnnotationTracker adds the returned formatter's object to the layer first and calls
        /// ApplyFormatting afterwards.
        /// </summary>
        IAnnotationObjectPostFormatter CreateFrom(AxisAnnotation info);
    }

    internal interface IAnnotationObjectPostFormatter
    {
        DravoTec.WinForms.Annotation.AnnotationObject AnnotationObject { get; }

        void ApplyFormatting();
    }

    /// <summary>
    /// The top-left corner is projected on its own; the right-bottom corner is projected from the
    /// top-left together with a width and height point.
    /// </summary>
    internal interface IBoundsProjection
    {
        Point<double> GetTopLeftProjection(Point<double> topLeft);
        Point<double> GetRightBottomProjection(Point<double> topLeft, Point<double> widthHeight);
    }

    /// <summary>
    /// Gives pixel-value converters by quantity, by axis number, or for the X axis.
    /// </summary>
    internal interface ICoordinateManager
    {
        IPixelValueConverter GetTranslatorByAxisInfo(ISupportQuantityUnit axisInfo);
        IPixelValueConverter GetTranslatorByAxisNumber(int no);
        IPixelValueConverter GetXAxisTranslator();
    }
}
