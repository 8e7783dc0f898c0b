// Interfaces of the chart library, written from the members its classes implement and its code calls.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.Internal.Highlight;

namespace DravoTec.WinForms.Internal
{
	public interface IAdornment : IDisposable
	{
		void RecalcLayout(AdornmentItem item, ref Rectangle rcItem, ref Rectangle rcText, int percent);
		void GetInternalOffset(IAdornment slave, DockArea da, out int x, out int y);
		AdornmentFlags Flags { get; }
		IAdornmentHost Host { get; set; }
		Color Color { get; set; }
		void Draw(System.Drawing.Graphics g, Rectangle r, Color c);
		AdornmentFlags Draw(AdornmentItem item, IGraphicsEx gx, ref Rectangle rc, ref AdornmentInfo ai, ref PaintInfo pi);
	}

	public interface IAdornmentHost
	{
		object GetElementInfo(IGraphicsEx graphics, AdornmentElement mElement);
		void SetElementInfo(AdornmentElement mElement, object value);
		void DrawElement(IGraphicsEx g, AdornmentElement mElement, ref Rectangle rc);
		void PaintBackground(ref PaintInfo paintInfo, ref Rectangle rc, DockBorder border);
		IFrameAmbient FrameAmbient { get; }
		void OnAdornmentDirty(bool layoutChanged, bool preLayout);
		void RecalcLayout(bool preLayout);
	}

	public interface IAmbient : IFrameAmbient, ILinkHost
	{
		bool DesignMode { get; }
		bool HasExtensions { get; }
		CultureInfo Culture { get; }
		ScaleInfoBase ScaleInfo { get; }
		AttributesBase GlobalAttributes { get; }
		IHighlightManager HighlightManager { get; }
		bool HasEvent { get; }
		bool RightToLeft { get; }
		ILegendItemCollection[] LegendBoxItems { get; }
		string GetStringFromTable(string key);
		Color GetDefaultSeriesColor(int index);
		Color GetPaletteColor(int index);
		Command GetCommand(CommandId id);
		void ReplaceAxis(Axis oldAxis, Axis newAxis);
		void InvalidateComponents(RepaintFlags flags);
		void Repaint(RepaintFlags flags);
		void AfterUserChange();
		bool ShowPropertiesDialog(object context, int pageNumber);
		void GetSeriesAxes(int series, out AxisX axisX, out AxisY axisY);
		void UpdateScaleInfo(IGraphicsEx graphics, bool printing, Rectangle bounds);
		void ReloadLegendBox();
		void PrepareGraphics(IGraphicsEx graphics);
		void SetFocus();
	}

	public interface ICommand
	{
		CommandStates State { get; set; }
		ISubCommandList SubCommands { get; }
		ICommandCollection Commands { get; }
		int ParentIndex { get; set; }
		int Position { get; }
		int ImageIndex { get; set; }
		string Text { get; set; }
		bool Checked { get; set; }
		bool Enabled { get; set; }
		int ID { get; }
		CommandStyles Style { get; set; }
	}

	public interface ICommandCollection
	{
		Command this[int commandId] { get; }
		ICommandPaint Painter { get; set; }
		bool DelayedInit(bool ForcePaint);
		void Init(ResourceSet rs, int ipr, int firstCmd, int lastCmd, int firstCmdId, ILinkHost LinkHost);
		int Merge(ResourceSet arc, int ID);
		void Remove(int ID);
		ILinkHost LinkHost { get; }
		int GetCommandIndexFromID(int ID);
		Command GetCommandFromIndex(int Index);
		int ProcessPush(object CP, int CommandID, ICommand NewCommand, out int NewCommandIndex);
		bool PushCommand(object CP, int CommandId, ICommand NewCommand, bool Interactive, IUIObject PushCommand);
		void PushCommand(object CP, int CommandId, ICommand NewCommand, Point p, CommandEventHandler h, CommandMenuFlags flags);
		void ShowCommandMenu(ICommand NewCommand, int CommandId, object CP, Point p, CommandEventHandler h, CommandMenuFlags flags, IUIObject uiCp);
		int ReserveCommands(int Count);
		void ResetReserved();
		bool IgnoreDirty { get; set; }
		void OnCommandEvent(CommandsEventArgs e);
		void OnCommandChange(object Control, int COld, int CID, int CIDOld, int Index);
		void OnDrawItem(Graphics G, Font ItemFont, int CommandId, int FirstSubCommandId, int R1, int R2, int R3, int R4, DrawItemCmdState State, int Index);
		void OnMeasureItem(MeasureItemCmdEventArgs e);
		void OnRederItem(RenderItemCmdEventArgs e);
		Image LoadImage(string Id);
		bool IsReserved(int ID);
		bool Interactive { get; set; }
		int GetGroupHead(ICommand forGroup, out int offset);
		event CommandEventHandler CommandEvent;
		event CommandEventHandler CommandChange;
		event DrawItemCmdEventHandler DrawItem;
		event MeasureItemCmdEventHandler MeasureItem;
		event RenderItemCmdEventHandler RenderItem;
		Font Font { get; set; }
	}

	public interface ICommandPaint
	{
		void SyncSystem(bool force, CommandStyles style);
		Font Font { get; set; }
		CommandPaintStyle Style { get; set; }
		void Dispose();
		void OnDrawItem(ICommandCollection cmds, DrawItemCmdEventArgs e, CommandPaintFlags flags, ICommand cmd, int nCmd);
		void OnMeasureItem(ICommandCollection cmds, MeasureItemCmdEventArgs e, CommandPaintFlags flags, ICommand cmd, int nCmd);
		void Paint(ICommandCollection cmds, IGraphicsEx gx, ref Rectangle r, CommandPaintFlags flags, ICommand cmd, HiliteFlags hiliteFlags, ref CommandPaint cmdPaint, int nCmd, int nExtra);
		int SelectorBox { get; }
		int SeparatorGap { get; }
		void SetImage(Image img, int wImg, int hImg);
		Size SizeFull { get; }
		Size SizeGap { get; }
	}

	public interface IContainerX
	{
		Graphics CreateGraphics();
		void Invalidate(Rectangle rect);
		object Window { get; }
		LicenseTypes CheckExtension(string extensionName, out string message);
		AttributesBase GetAttributesBase(int series, int point, object pointData);
		string[] PaletteNames { get; set; }
		void SetDirty();
		bool ValidateSeriesGallery { get; set; }
		void NavigateToHyperlink(ILink link, bool cached);
		Rectangle PlotArea { get; }
		Color[] GetPaletteColors();
		IPersistBase CreateBinaryWriter(System.IO.Stream stream);
		IPersistBase CreateBinaryReader(System.IO.Stream stream);
		bool SolveAttach(AttachOperation operation, ref int x, ref int y, ref double valueX, ref double valueY);
		Font DefaultFont();
		void AddBar(IDockableBar bar, bool designMode);
		void RemoveBar(IDockableBar bar);
		CommandCollection Commands { get; }
	}

	public interface IData
	{
		SeriesAttributesCollection GetSeriesAttributes();
		ILabelCollection GetValuesLegend(bool create);
		int GetPointIndex(int point);
		int GetPointIndexFromOffset(int offset);
		double GetPointTotal(int point, out double positiveTotal, out double negativeTotal);
		double GetSeriesTotal(int series, out double positiveTotal, out double negativeTotal);
		bool IsHidden(int series, int point);
		void SuspendUpdate();
		void ResumeUpdate();
		int RealTimeDataOffset { get; }
		int RealTimeLabelOffset { get; }
		int RealTimeHeadPosition { get; }
		bool InterpolateHidden { get; set; }
		int Points { get; set; }
		int Series { get; set; }
		IDataArray X { get; }
		IDataArray Y { get; }
		IDataArray YFrom { get; }
	}

	public interface IDataAmbient : IAmbient
	{
		SeriesAttributesCollection GetSeriesAttributes(IData data);
		ILabelCollection GetValuesLegend(IData data, bool create);
		void ReadFromDataProvider(IDataProvider provider);
		bool FitNewValue(Axis axis, int series, int point, double value);
		void ResetAxesScale();
		void AdjustAxesScale();
		void DataSizeChanged(IData data);
		void DataChanged(IData data);
		void SetData(IData data);
		void ChangeDataSourceAtDesignTime();
		bool IsSeriesVisible(int series);
		bool IsSeriesStacked(int series);
		void RemoveSeriesAttributes(int series);
		void InvalidatePoint(int index, GalleryProp galleryProp, bool recalc, bool paint, int series);
		void ScrollPlotArea(int amount, bool horizontal, bool absolute);
		PropertyDescriptorCollection CurrentDataSourceColumns { get; }
		PropertyDescriptorCollection GetDataSourceColumns(object dataSource);
	}

	public interface IDataArrayEx : IDataArray
	{
		IDataEx Data { get; set; }
		CompactFormulaHandler CompactFormula { get; set; }
		void SetSize(int series, int points, bool initializeHidden);
		void ReorderSeries(int[] order);
		void ShiftData(int count);
		void RemoveSeries(int series);
	}

	public interface IDataEx : IData
	{
		void AdjustSize(IDataArrayEx array, int series, int point);
		void FitNewValue(int series, int point, bool isX, double value);
		void RandomIfNeeded(RandomFlags random);
		void ReorderSeries(int[] order);
		void ShiftData(int count);
		IDataEx CompactedData { get; }
		void Clear();
		bool CommitChanges();
		int Points { get; set; }
		int Series { get; set; }
		IDataArray X { get; }
		IDataArray Y { get; }
		IDataArray YFrom { get; }
	}

	public interface IDataProvider
	{
		PropertyDescriptorCollection GetItemProperties();
		object Current { get; }
		int Position { get; set; }
		int Count { get; }
		bool MoveNext();
		DataProviderFlags Flags { get; }
		event DataChangedEventHandler DataChanged;
	}

	public interface IDataProviderEx : IDataProvider
	{
		FieldMapCollection TransformFieldMap(FieldMapCollection mapCollection);
		PropertyDescriptorCollection PostColumnItems();
		bool DynamicSeriesIndex { get; }
		IDataProvider DataProvider { get; }
		FieldUsage CurrentFieldUsage { get; set; }
		bool ForceRandomData { get; set; }
		object GetDataSource(Chart chart);
		void SetDataSource(object dataSource);
		int Series { get; set; }
		int Points { get; set; }
	}

	public interface IDockableBar : IHitTest
	{
		void RecalcLayout(BarLayoutEventArgs e);
		bool Paint(PaintBar paintBar, ref PaintInfo paintInfo);
		bool PaintTest(PaintBar paint_bar);
		int BarEvent(BarEvent evt, object param);
		object Control { get; }
		void AddToFrame(IFrame frame);
		int ExternalGap { get; }
		IFrame Frame { get; }
		DockArea Dock { get; set; }
		bool Visible { get; set; }
		int ZOrder { get; set; }
	}

	public interface IDockableBarMouse
	{
		bool OnMouseDown(MouseEventArgs mouseEventArgs);
		bool OnMouseMove(MouseEventArgs e);
		bool OnMouseUp(MouseEventArgs mouseEventArgs);
		void OnMouseLeave();
		void OnMouseEnter();
		void OnMouseHover();
		void OnCancel();
	}

	public interface IDualData
	{
		DataValues Data { get; }
		DataValues RawData { get; }
	}

	public interface IEngine3D
	{
		int AngleX { get; }
		int AngleY { get; }
		bool Rotated { get; }
		Shadow Shadow { get; }
		void BeginPaint();
		void Cone(IGraphicsEx cv, Point3D ms1, Point3D ms2, Brush brush, Pen pen, Brush brushDecoration, Face eFace, Flag3D eFlags, int ncyDiff1, int ncyDiff2);
		void Cuboid(IGraphicsEx cv, Point3D ms1, Point3D ms2, Brush brushFace, Pen penBorder, Brush brushDecoration, Face eFace, Flag3D eFlags);
		void Cylinder(IGraphicsEx cv, Point3D ms1, Point3D ms2, Brush brush, Pen pen, Brush brushDecoration, Face eFace, Flag3D eFlags);
		void DrawLine(IGraphicsEx cv, Pen pn, int x1, int y1, int z1, int x2, int y2, int z2);
		void EndPaint();
		void EraseBkgnd(IGraphicsEx cv, Color clrParent);
		bool IsVisible(int x, int y, int z, out Point3D result);
		void LineTo3D(IGraphicsEx cv, Pen pn, int x, int y, int z);
		void MoveTo3D(IGraphicsEx cv, int x, int y, int z);
		void PieSlice(IGraphicsEx g, ref Rectangle rc, double dAngle, double dSweepAngle, Brush br, Pen pn, Flag3D eFlags, int nDepth, ref Rectangle rcInner, bool drawSides, bool gradient);
		void Plane(IGraphicsEx cv, Point3D[] pt3, int cPts, Brush brush, Pen border);
		void Polygon3D(IGraphicsEx cv, Point3D[] pt3, int cPts, Brush brush, Pen border);
		Point Project(ref Point3D p);
		void Pyramid(IGraphicsEx cv, Point3D ms1, Point3D ms2, Brush brush, Pen pen, Brush brushDecoration, Face eFace, Flag3D eFlags, int ncyDiff1, int ncyDiff2, int nSides);
		void Resize(ref RECT rc, int ex, int ey, int ez);
		void SelectColor(IGraphicsEx cv, Brush brush, Color color, BorderEffect effect);
		void SelectView(ref RECT coord, ref RECT output, int cx, int fDepth);
		void Transform(ref Point3D p);
		void Trapezoid(IGraphicsEx cv, Point3D ms1, Point3D ms2, Brush brushFace, Pen penBorder, Brush brushDecoration, Face eFace, Flag3D eFlags, int ncyDiff1, int ncyDiff2);
	}

	public interface IExtensionX
	{
		bool Attach(IContainerX container);
		bool InitializeCommands(CommandCollection commands);
		ExtensionInfo ExtensionInfo { get; }
		IUIObject GetUIObjectFromString(string[] list);
	}

	public interface IFrame
	{
		void Add(IDockableBar bar, bool designMode);
		void AddObjectToShow(object objToShow);
		IAdornment Background { get; set; }
		void BeginPaint(IGraphicsEx gx, ref Rectangle r, PaintBar paintBar, out LayoutFlag layoutPaint, out LayoutFlag layoutReset);
		IAdornment Border { get; set; }
		void DeleteAll(bool disposing, object controlMain);
		void Dispose();
		void DoPaint(IGraphicsEx gx, ref Rectangle r, PaintBar paintBar, LayoutFlag layoutPaint);
		void EndPaint(IGraphicsEx gx, LayoutFlag layoutReset);
		bool FullBorder { get; }
		IAdornment GetAdornmentInfo(ref AdornmentInfo info);
		bool HasSize { get; set; }
		int IgnoreLayout { get; set; }
		Point Origin { get; }
		PaintBar Paint(IGraphicsEx gx, ref Rectangle r, PaintBar paintBarBase);
		PaintBar PaintInClient(IGraphicsEx gx, ref Rectangle r, PaintBar paint);
		void PostAdd(IDockableBar bar);
		void RecalcLayout(IGraphicsEx gx, LayoutFlag flags);
		void SendBarEvent(BarEvent barEvent, object objParam);
	}

	public interface IFrameAmbient : IAmbientDisplay
	{
		void UpdateMargin(RepaintFlags flags);
		void GetMargins(ref Size outer, ref Size outerBorders);
		bool IsSerializing { get; }
	}

	public interface IFrameClient : IFrameAmbient
	{
		void LayoutClient(BarLayoutEventArgs args, LayoutClientState state);
		void GetAdornmentInfo(ref AdornmentInfo info);
		void PaintClient(PaintBar paint, IGraphicsEx gx, ref Rectangle r);
	}

	public interface IGalleryDesign
	{
		void GetRandomData(double[] values,Random random,int nX,int nSeries,int nPoint,int n3DPoint);
		void SetRange(double min,double max);
		int DesiredSeries { get; }
		int DesiredPoints { get; }
		string GetLabel(int nSeries);
	}

	public interface IGalleryType
	{
		void Reset();
		int GetNumSeries(int numSeries);
		GalleryProp GetProperties(int numSeries);
		object GetAttr(int numSeries, GalleryAttribute gat, object nset, PaintMarkBase pmb);
		void Paint(int numSeries, PaintMarkBase pmb, out int curPoint, out int curCluster);
	}

	public interface IGalleryTypeEx
	{
		void Activate(int galleryIndex, bool activate, int series, Chart chart);
		bool CanActivate(int gallery, int series);
	}

	public interface IHitTest
	{
		IHitTestElement HitTest(int x, int y);
	}

	public interface IHitTestElement
	{
		HitType HitType { get; }
		object ContextData { get; }
	}

	public interface ILabelCollection
	{
		void Clear();
		int CountNotEmpty { get; }
		bool IsEmpty { get; }
		Size GetTextExtent(IGraphicsEx graphics, Font font, bool cache, out bool measured);
		string this[int index] { get; set; }
		int Count { get; }
	}

	public interface ILegendItem : ILegendBoxItem
	{
		PointAttributes Attributes { get; }
	}

	public interface ILegendItemCollection
	{
		bool ShowInLegend { get; }
		int CountVisible();
		bool HasKeyLegends { get; }
		bool DrawLine(PaintMarkBase paintMark);
		void BeforeLoop(PaintMarkBase paintMark, bool reverse, bool visibleOnly, ref bool cancel);
		void AfterLoop(PaintMarkBase paintMark);
		bool NextItem(PaintMarkBase paintMark, bool selected, out string keyText, out string labelText, out ILegendBoxItem item, out int index);
		Size GetTextExtent(IGraphicsEx graphics, Font font, out bool measuredText, out Size keySize);
		bool GetHighlightArgs(Chart chart, int point, HighlightEventArgs args);
		ILabelCollection Labels { get; }
	}

	public interface ILink
	{
		string FinalUrl { get; }
		bool IsEmpty { get; }
		bool PostBack { get; }
	}

	public interface ILinkHost
	{
		string ResolveUrl(string url);
		string GetCrossPostUrl(string stlHyperlink, string source);
		string GetPostBackUrl(string source, bool canSubmit);
		bool HasUrls { get; set; }
		int GetExtensionIndex(object extension);
		string ExpandMacros(string url, IUIObject owner);
	}

	public interface IPaintDCHost
	{
		IUIObject BuildUIObject(object item);
	}

	public interface IPainter
	{
		void Paint(IGraphicsEx gx, Rectangle bounds);
	}

	public interface IPersistBase : IDisposable
	{
		bool Serialize(string name, ref bool v, bool dv);
		bool Serialize(string name, ref string v);
		object Serialize(string name, object obj, string type, ObjFlags flags = ObjFlags.None);
		bool Start(object obj, string name, PersFlags flags);
		bool CanSerialize(string name);
		bool OpenElement(string name);
		void CloseElement();
		bool Serialize(string name, ref int v, int dv);
		bool Serialize(string name, ref short v, short dv);
		bool Serialize(string name, ref double v, double dv);
		bool Serialize(string name, ref float v, float dv);
		bool Serialize(string name, ref Color v);
		bool Serialize(string name, ref Point v);
		bool Serialize(string name, ref Image v);
		bool Serialize(string name, ref Font v);
		Enum Serialize(string name, Enum v, Enum dv);
		PersFlags Flags { get; set; }
		int FileContents { get; set; }
		int FileVersion { get; set; }
		CultureInfo Culture { get; set; }
		EventHandler CreateObjectDelegate { get; set; }
	}

	public interface IPersistable
	{
		void Serialize(bool saving, IPersistBase persist);
	}

	public interface IRequiresAmbient
	{
		void SetAmbient(IAmbient ambient);
	}

	public interface IRequiresFrameAmbient
	{
		void SetAmbient(IFrameAmbient ambient);
	}

	public interface IRequiresIndex
	{
		void SetIndex(int index);
	}

	public interface IScrollBarContainer
	{
		void UpdateScrollPosition(EmbeddedScrollBar scrollBar);
	}

	public interface ISubCommandList : IEnumerable
	{
		int this[int index] { get; }
		int VirtualCount { get; }
		int Count { get; }
		int IndexOf(int commandId);
		void Insert(int index, int commandId);
		void RemoveAt(int index);
		int SelectedIndex { get; set; }
	}

	public interface IToolBar
	{
		void Init(int[] commandIds);
		bool HasItems { get; }
		ICommandCollection Commands { get; set; }
		bool Dirty { get; set; }
		ICollection Items { get; }
	}

	public interface IUIObjPaint
	{
		void GetPaintLocation(out object container, out Rectangle where);
	}

	public interface IUIObject : IHitTestElement
	{
		int GetCommandMenu();
		void OnCommandEvent(object sender, CommandsEventArgs args, ref bool handled);
		object GetValue(UIValue which);
		bool MouseTrack(int x, int y);
		string GetString(UIString which);
	}

	public interface IUIObjectTrack : IUIObject
	{
		UITrackDirection BeginMouseTrack(int nX, int nY);
		void MouseTracking(int nX, int nY);
		void EndMouseTrack(int nX, int nY);
	}
}
