/*
 * Keeps the annotation objects of one container. It paints them with DPI scaling and with
 * anchoring when the clip or plot rectangle changes size, keeps a selection list, and runs mouse
 * editing. When idle, MouseMoveAt hit-tests and sets the cursor. MouseDownAt arms a drag from the
 * stored HitObject and HitState. Later moves draw outlines and apply tentative offsets, and
 * HandleMouseUp commits or cancels them. The clip and plot rectangles from the last foreground
 * paint are stored between paints and persisted. Clipboard copy and paste carry the selection as a
 * binary-serialized stream.
 */
using System;
using System.IO;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms;

namespace DravoTec.WinForms.Annotation {
public class AnnotationList : AnnotationListBase, IPersistable {
	/// <summary>
	/// When non-null, hovering shows a cross cursor instead of hit-testing, and a cancelled drag
	/// deletes the selection instead of committing a zero offset.
	/// </summary>
	internal Type		AnnotationType;
	internal Color		FillColor;
	internal Color		BorderColor;
	/// <summary>
	/// Selection handles are painted only while this is true and the caller does not ask to hide
	/// the selection.
	/// </summary>
	internal bool		HasPendingChanges;
	bool				myPointArrayChanged;
	/// <summary>
	/// MouseDownPoint is the drag origin, so every offset computed during a drag is cumulative from
	/// it; LastMousePoint only filters out repeated positions.
	/// </summary>
	internal Point		MouseDownPoint, LastMousePoint;
	/// <summary>
	/// Its low four bits index myCursors, and its Move, Select, Multi, Locked and Capture bits
	/// steer the drag.
	/// </summary>
	internal HitFlag	HitState;
	internal AnnotationObject HitObject;
	Rectangle		myTotalUpdateRect;
	Cursor[]			myCursors;
	Rectangle		myLastChangedRect;
	/// <summary>
	/// Set once an outline has been drawn during the current drag; the next move redraws it to
	/// erase it, and mouse-up treats a drag without one as a plain click.
	/// </summary>
	bool				myUpdatedByAddObject;
	/// <summary>
	/// True from an armed MouseDownAt until mouse-up; it switches MouseMoveAt from hover mode to
	/// drag mode.
	/// </summary>
	bool				myAddObjectAutoUpdate;
	/// <summary>
	/// Plot rectangle relative to the clip origin at the last foreground paint; together with
	/// myBackgroundSize it is empty until one completes.
	/// </summary>
	Rectangle		myBackgroundPaintRect;
	Rectangle		myBackgroundSize;

	/// <summary>
	/// Index of the object being painted; after a paint it holds Count - 1, or -1 for an empty
	/// list.
	/// </summary>
	int				myCurrentObjectIndex;
	internal SelectionList Selection;
	internal AnnotationObject ActiveObject;
	internal AttachMode	AttachBehavior;

	public AnnotationList(Annotations annotations) : base(annotations) {
		FillColor		= Color.Transparent;
		BorderColor	= Color.Black;
		ActiveObject	= null;
		HitObject = null;
		myAddObjectAutoUpdate = false;

		AnnotationType		= null;

		// Order must match the low four bits of HitState, which MouseMoveAt uses as the index.
		myCursors		= new Cursor[8];
		myCursors[0]	= Cursors.Arrow;
		myCursors[1]	= Cursors.SizeAll;
		myCursors[2]	= Cursors.SizeWE;
		myCursors[3]	= Cursors.SizeNS;
		myCursors[4]	= Cursors.SizeNWSE;
		myCursors[5]	= Cursors.SizeNESW;
		myCursors[6]	= Cursors.Cross;
		myCursors[7]	= Cursors.IBeam;

		Selection = new SelectionList(annotations);
		myTotalUpdateRect = Rectangle.Empty;

		AttachBehavior = AttachMode.Point;
		HasPendingChanges = false;

		}
	/// <summary>
	/// Leaves Annotations null, so Container is null until the Annotations property is assigned.
	/// </summary>
	public AnnotationList() : this(null) {
		}

	/// <summary>True once an object was added, moved, resized or recoloured since the flag was cleared.</summary>
	internal bool IsDirty {
		get { return myPointArrayChanged; }
		set { myPointArrayChanged = value; }
		}
	// methods
	IContainerX Container {
		get { return Annotations==null?null:Annotations.Container; }
		}
	/// <summary>
	/// The setter also updates Selection so both lists report to the same host.
	/// </summary>
	internal override Annotations Annotations {
		get { return base.Annotations; }
		set {
			base.Annotations = value;
			Selection.Annotations = value;
			}
		}
	public int	CurrentObjectIndex {
		get { return myCurrentObjectIndex; }
		}

	/// <summary>
	/// Paints either the objects marked PaintBefore or the others. Zero width or height makes
	/// source and destination DPI equal. Otherwise width and height act as the source DPI against
	/// the container's screen DPI. Only the foreground pass paints handles and records the
	/// rectangles used by the next paint.
	/// </summary>
	internal void PaintObjects(IGraphicsEx graphicsEx, Rectangle clipRect, bool hideSelection, bool paintBefore, int width, int height) {
		Rectangle rcBounds, rcIntersect, rcPlot, rcClip, rcNew, rcOld;
		Rectangle rcClipScaled, rcPlotScaled, rcLastClipScaled, rcLastPlotScaled;
		Point srcDPI, dstDPI;
		int srcX, srcY, dstX, dstY;
		bool emptyClip, clipChanged, plotChanged, changed, plotAreaOnly, resetBounds;
		Region saveRgn, rgn;
		AnchorStyles anchor;

		if (width == 0 || height == 0) {
			srcX = dstX = (int)graphicsEx.Graphics.DpiX;
			srcY = dstY = (int)graphicsEx.Graphics.DpiY;
			}
		else {
			Graphics g = Container.CreateGraphics();
			dstX = (int)g.DpiX;
			dstY = (int)g.DpiY;
			srcX = width;
			srcY = height;
			g.Dispose();
			}

		srcDPI = new Point(srcX, srcY);
		dstDPI = new Point(dstX, dstY);

		myTotalUpdateRect = Rectangle.Empty;
		emptyClip = clipRect.IsEmpty;
		rcPlot = Container.PlotArea;
		saveRgn = graphicsEx.Clip;
		// clip for objects that are drawn inside the plot area only
		rgn = new Region(rcPlot);

		// Both flags stay false until a foreground paint has stored a size, so the first paint
		// moves nothing by anchoring.
		clipChanged = !myBackgroundSize.IsEmpty && !clipRect.Equals(myBackgroundSize);
		plotChanged = !myBackgroundSize.IsEmpty && !rcPlot.Equals(myBackgroundSize);

		rcClipScaled = clipRect;
		rcPlotScaled = rcPlot;
		rcLastClipScaled = myBackgroundSize;
		rcLastPlotScaled = myBackgroundPaintRect;
		// Current and previous rectangles all go through the same DPI pair, so the differences
		// below are taken in one scale.
		AnnotationHelper.ScaleRect(ref rcClipScaled, dstDPI, srcDPI);
		AnnotationHelper.ScaleRect(ref rcPlotScaled, dstDPI, srcDPI);
		AnnotationHelper.ScaleRect(ref rcLastClipScaled, dstDPI, srcDPI);
		AnnotationHelper.ScaleRect(ref rcLastPlotScaled, dstDPI, srcDPI);

		myCurrentObjectIndex = -1;
		foreach (AnnotationObject annotationObject in this) {	// iterate through
			myCurrentObjectIndex++;

			if (annotationObject.PaintBefore != paintBefore)
				continue;

			plotAreaOnly = annotationObject.PlotAreaOnly;
			if (!plotAreaOnly) {
				rcClip = clipRect;
				rcNew = rcClipScaled;
				rcOld = rcLastClipScaled;
				}
			else {
				rcClip = rcPlot;
				rcNew = rcPlotScaled;
				// Makes the plot rectangle relative to the clip origin, the same form in which
				// myBackgroundPaintRect is stored.
				rcNew.Offset(-rcClipScaled.X, -rcClipScaled.Y);
				rcOld = rcLastPlotScaled;
				}
			changed = plotAreaOnly ? plotChanged : clipChanged;

			// Only unattached objects follow anchoring. For example, with no anchor and a height
			// growing from 200 to 300, Top rises by 50. With Right alone, a width gain of 100 adds
			// 100 to Left, and Left|Right adds it to Width instead.
			if (annotationObject.AttachState == AttachMode.None) {
				anchor = annotationObject.Anchor;
				if (changed) {
					if (anchor == AnchorStyles.None) {
						// keep the object centered
						annotationObject.Top += (rcNew.Height - rcOld.Height) / 2;
						annotationObject.Left += (rcNew.Width - rcOld.Width) / 2;
						}
					else {
						if ((anchor & AnchorStyles.Right) != 0) {
							if ((anchor & AnchorStyles.Left) != 0)
								annotationObject.Width += rcNew.Width - rcOld.Width;
							else
								annotationObject.Left += rcNew.Width - rcOld.Width;
							}

						if ((anchor & AnchorStyles.Bottom) != 0) {
							if ((anchor & AnchorStyles.Top) != 0)
								annotationObject.Height += rcNew.Height - rcOld.Height;
							else
								annotationObject.Top += rcNew.Height - rcOld.Height;
							}

						// Plot-area objects anchored left or top also follow the plot rectangle
						// when it shifts.
						if (plotAreaOnly) {
							if ((anchor & AnchorStyles.Left) != 0)
								annotationObject.Left += rcNew.Left - rcOld.Left;
							if ((anchor & AnchorStyles.Top) != 0)
								annotationObject.Top += rcNew.Top - rcOld.Top;
							}
						}
					}
				// The anchoring changes above are kept, but this shift into clip coordinates is
				// only for rendering and is reversed after it.
				annotationObject.MoveBy(rcClipScaled.Left, rcClipScaled.Top);
				}

			// The returned flag says whether the drag-adjusted bounds must be reset once rendering
			// is done.
			resetBounds = annotationObject.ApplyDrag(srcDPI, dstDPI);

			// An empty clip renders every object. Otherwise only objects whose bounds meet the
			// clip are rendered, and all bounds are gathered into myTotalUpdateRect.
			if (emptyClip)
				annotationObject.Render(graphicsEx);
			else {
				rcBounds = annotationObject.Bounds;
				myTotalUpdateRect = Rectangle.Union(myTotalUpdateRect, rcBounds);

				// Plot-area objects are clipped to the plot region, and the saved clip is restored
				// right after each one.
				if (plotAreaOnly)
					graphicsEx.Clip = rgn;

				rcIntersect = Rectangle.Intersect(rcClip, rcBounds);
				if (!AnnotationHelper.IsEmptyRect(rcIntersect))
					annotationObject.Render(graphicsEx);

				if (plotAreaOnly)
					graphicsEx.Clip = saveRgn;
				}

			if (resetBounds)
				annotationObject.ResetBounds();

			if (annotationObject.AttachState == AttachMode.None)
				annotationObject.MoveBy(-rcClipScaled.X, -rcClipScaled.Y);
			}

		if (saveRgn != null)
			saveRgn.Dispose();
		rgn.Dispose();

		// The background pass stops here, so handles and stored rectangles reflect only foreground
		// paints.
		if (paintBefore)
			return;

		if (HasPendingChanges && !hideSelection) {
			foreach (AnnotationObject selObject in Selection) {	// iterate through
				if (emptyClip)
					selObject.PaintHandles(graphicsEx);
				else {
					rcBounds = selObject.Bounds;
					rcIntersect = Rectangle.Intersect(clipRect, rcBounds);
					if (!AnnotationHelper.IsEmptyRect(rcIntersect))
						selObject.PaintHandles(graphicsEx);
					}
				}
			}

		// Stored for the next paint's change test and persisted by IPersistable.Serialize.
		rcPlot.Offset(-clipRect.X, -clipRect.Y);
		myBackgroundPaintRect = rcPlot;
		myBackgroundSize = clipRect;
		}
	/// <summary>
	/// Returns null for a null type, no parameterless constructor or a null instance. Otherwise the
	/// object is added first, which hands it the host through OnInsertComplete. It is then placed
	/// at x1, y1, resized by x2, y2 and given the current default colours.
	/// </summary>
	internal AnnotationObject CreateObject(Type type, int x1, int y1, int x2, int y2) {
		ConstructorInfo constructorInfo;
		AnnotationObject annotationObject = null;

		if (type == null)
			return null;

		constructorInfo = type.GetConstructor(new Type[0]);
		if (constructorInfo == null)
			return null;

		annotationObject = (AnnotationObject) constructorInfo.Invoke(BindingFlags.Default, null, new object[0], CultureInfo.CurrentCulture);

		if (annotationObject == null)
			return null;

		Add(annotationObject);
		annotationObject.SetAttach(AttachBehavior, null);
		myPointArrayChanged = true;

		annotationObject.MoveBy(x1, y1, true);
		annotationObject.ResizeBy(x2, y2, true, HitFlag.Annotation);

		annotationObject.Color = FillColor;
		annotationObject.Border.Color = BorderColor;
		return annotationObject;
		}
	internal bool HasMultiSelection() {
		if (!HasSelection())
			return false;
		return Selection.Count > 1;
		}
	/// <summary>
	/// True only for exactly one selected object that has text.
	/// </summary>
	internal bool CanEditSelected() {
		if (!this.HasSelection())
			return false;
		if (this.HasMultiSelection())
			return false;
		return Selection[0].HasText();
		}
	internal void ClearSelection(bool update) {
		Selection.CloseAll();
		}
	internal Rectangle GetSelectionBounds() {
		return Selection.GetVisibleBounds();
		}
	internal bool HasSelection() {
		return (this.Selection.Count != 0);
		}
	internal void ResetSelection() {
		SelectObject(null, false, false);
		}
	internal void SetActiveObject(AnnotationObject obj) {
		if (ActiveObject != null)
			ActiveObject.OnSelectionChanged(false);
		ActiveObject = obj;
		if (ActiveObject != null)
			ActiveObject.OnSelectionChanged(true);
		}
	/// <summary>
	/// Moves the whole selection by the cumulative offset; final is false for drag previews and
	/// true at mouse-up.
	/// </summary>
	internal void SelectRange(int dx, int dy, bool final) {
		myPointArrayChanged = true;
		Selection.ApplyLayout(dx, dy, final, true);
		}
	/// <summary>
	/// A selected hit object is cleared so the next mouse event can't act on a removed object; each
	/// selected object then leaves the list and the selection is emptied.
	/// </summary>
	internal bool DeleteSelected() {
		if (!HasSelection())
			return false;

		myPointArrayChanged = true;
		if (HitObject != null && HitObject.IsSelected()) {
			HitState = HitFlag.NoHit;
			HitObject = null;
			}
		ClearSelection(true);
		foreach (AnnotationObject obj in Selection)
			Remove(obj);
		Selection.Clear();
		return true;
		}
	internal void SelectByHit(int dx, int dy, bool final, HitFlag hitFlags) {
		myPointArrayChanged = true;
		Selection.ApplyHitFlag(dx, dy, final, hitFlags);
		}
	/// <summary>
	/// Members are collected in list order rather than selection order. The originals are deleted,
	/// and the group is appended last, so it paints on top and is hit-tested first. It then becomes
	/// the only selection.
	/// </summary>
	internal void GroupSelected() {
		AnnotationGroup group;

		if (!HasMultiSelection())
			return;
		myPointArrayChanged = true;
		group = new AnnotationGroup();
		foreach (AnnotationObject obj in this) {	// iterate through
			if (obj.IsSelected())
				group.AddMember(obj);
			}
		group.RecalcBounds();
		this.DeleteSelected();
		Add(group);
		this.SelectObject(group, false, false);
		}
	/// <summary>
	/// The members are moved into the selection, the group is removed from the list, and
	/// CloneSelection adds the members back to the list as selected objects.
	/// </summary>
	internal void UngroupSelected() {
		AnnotationGroup group;

		if (!this.CanEditSelected())
			return;

		myPointArrayChanged = true;
		this.ClearSelection(true);
		group = (AnnotationGroup) Selection[0];
		this.ResetSelection();
		foreach (AnnotationObject memberObj in group.Members)
			Selection.Add(memberObj);
		List.Remove(group);
		this.ClearSelection(true);
		this.CloneSelection(true);
		this.ClearSelection(true);
		}
	/// <summary>
	/// Puts the selected objects at the end of the list in selection order, so they paint last and
	/// win hit tests; ReverseSelectionOrder puts them first instead.
	/// </summary>
	internal void SyncSelectionOrder() {
		ArrayList ar = new ArrayList(Count);
		foreach (AnnotationObject obj in List)
			if (!Selection.Contains(obj))
				ar.Add(obj);
		List.Clear();
		foreach (object unselected in ar)
			List.Add(unselected);
		foreach (object selected in Selection)
			List.Add(selected);
		ClearSelection(false);
		}
	internal void ReverseSelectionOrder() {
		ArrayList ar = new ArrayList(Count);
		foreach (AnnotationObject obj in List)
			if (!Selection.Contains(obj))
				ar.Add(obj);
		List.Clear();
		foreach (object selected in Selection)
			List.Add(selected);
		foreach (object unselected in ar)
			List.Add(unselected);
		ClearSelection(false);
		}
	/// <summary>
	/// The palette colour becomes the default for objects made by CreateObject and is also applied
	/// to every selected object.
	/// </summary>
	internal void ApplyPaletteColor(int index, bool fillColor) {
		Color		col;

		myPointArrayChanged = true;
		col = Container.GetPaletteColors()[index];
		if (fillColor) {
			FillColor = col;
			Selection.SetAttribute(StdAttr.Color, 0, col);
			}
		else {
			BorderColor = col;
			Selection.SetAttribute(StdAttr.BorderColor, 0, col);
			}
		ClearSelection(true);
		}
	/// <summary>
	/// Handles of selected objects are tested first, newest selection first. Then every object is
	/// tested from the end of the list, the topmost first. A positive flag counts as a hit. On a
	/// miss, hitFlag holds the last test's result, or its input if nothing was tested.
	/// </summary>
	internal AnnotationObject HitTest(Point p, ref HitFlag hitFlag) {
		AnnotationObject obj;
		int i;

		for (i = Selection.Count - 1; i >= 0; i--) {
			obj = Selection[i];
			if ((int)(hitFlag = obj.HitTestHandles(p)) > 0)		// we have a winner
				return obj;
			}
		for (i = Count - 1; i >= 0; i--) {
			obj = this[i];
			if ((int)(hitFlag = obj.HitTest(p)) > 0)	// we have a winner
				return obj;
			}
		return null;
		}
	// Windows clipboard stuff start

	internal void CopyToClipboard() {
		IPersistBase wr;

		Stream s = new MemoryStream();
		wr = Container.CreateBinaryWriter(s);
		wr.Serialize("Selection", Selection, null, ObjFlags.DesignTime);

		try {
			Clipboard.SetDataObject(new StreamRewinder(s), false);
			}
		catch {
			}
		}

	/// <summary>
	/// Any exception while reading the clipboard aborts the paste. The deserialized list replaces
	/// Selection and gets this host. Each object is added, shifted by 10, 10 so it doesn't cover
	/// its source, and selected.
	/// </summary>
	internal void PasteFromClipboard() {
		StreamRewinder ob;
		IPersistBase rd;
		object o;

		o = null;
		try {
			o = Clipboard.GetDataObject().GetData(typeof(StreamRewinder));
			}
		catch {
			return;
			}
		ob = o as StreamRewinder;
		if (ob == null)
			return;
		rd = Container.CreateBinaryReader(ob.Rewind());
		this.ResetSelection();
		Selection = (SelectionList)rd.Serialize("Selection", Selection, null, ObjFlags.DesignTime);
		Selection.Annotations = this.Annotations;
		foreach (AnnotationObject obj in Selection) {
			Add(obj);
			obj.MoveBy(10, 10, true);
			obj.SetSelected(true);
			}
		}

	// Windows clipboard stuff end

	internal bool SelectObject(AnnotationObject obj, bool multi, bool keepSelected) {
		bool wasSelected;

		wasSelected = obj != null && obj.IsSelected();
		if (wasSelected && keepSelected)
			return false;

		if (obj != ActiveObject)
			SetActiveObject(null);

		if (wasSelected && !keepSelected && multi) {
			if (Selection.Contains(obj))
				Selection.Remove(obj);
			obj.SetSelected(false);
			return true;
			}

		if (!multi) {
			foreach (AnnotationObject o in Selection)
				o.SetSelected(false);
			Selection.Clear();
			}

		if (obj != null) {
			Selection.Add(obj);
			obj.SetSelected(true);
			}
		return true;
		}
	internal void CloneSelection(bool select) {
		myPointArrayChanged = true;
		foreach (AnnotationObject obj in Selection) {	// iterate through
			if (select)
				obj.SetSelected(true);
			Add(obj);
			}
		}
	/// <summary>
	/// Acts on the HitObject and HitState left by the last hover. Activation returns before a drag
	/// is armed. The selection bounds are saved now so mouse-up can invalidate that area.
	/// </summary>
	internal bool MouseDownAt(Point p, bool addObject)
	{
		if (HitObject == null)
			return false;

		if ((HitState & HitFlag.Select) == HitFlag.Select)
		{
			if (!SelectObject(HitObject, addObject, true))
			{
				// we must remove the HitFlag.Select to prevent dragging
				// unselected annotations when mouse button is released
				HitState &= ~HitFlag.Select;
			}
		}

		if ((HitState & HitFlag.Activate) == HitFlag.Activate)
		{
			SetActiveObject(HitObject);
			return true;
		}

		if (addObject)
			HitState |= HitFlag.Multi;

		myAddObjectAutoUpdate = true;
		myUpdatedByAddObject = false;
		MouseDownPoint = LastMousePoint = p;
		myLastChangedRect = GetSelectionBounds();
		return true;
	}
	internal bool MouseMoveAt(Point p, bool addObject)
	{
		GraphicsEx g = null;
		Size size = Size.Empty;
		Control window = (Control)Container.Window;

		if (!myAddObjectAutoUpdate)
		{
			if (AnnotationType != null)
			{
				window.Cursor = Cursors.Cross;
				return true;
			}

			HitObject = HitTest(p, ref HitState);
			if (HitObject == null)
			{
				window.Cursor = Cursors.Arrow;
				return false;
			}
			// The cursor follows the kind of hit, such as a move or a given resize edge.
			window.Cursor = myCursors[(int)HitState & 15];
			return true;
		}

		window.Cursor = myCursors[(int)HitState & 15];
		// A locked hit shows its cursor but never changes the objects.
		if ((HitState & HitFlag.Locked) == HitFlag.Locked)
			return true;

		if (p.X == LastMousePoint.X && p.Y == LastMousePoint.Y)
			return true;

		g = new GraphicsEx(Container.CreateGraphics());

		// erase the previous outline
		if (myUpdatedByAddObject)
			Selection.DrawAllSafely(g);

		// The offset is measured from the mouse-down point, not the previous move, so SelectRange
		// and SelectByHit get a total they can preview with final false.
		ComputeResizeSize(ref size, p, HitState, addObject);
		if ((HitState & HitFlag.Move) == HitFlag.Move)
			SelectRange(size.Width, size.Height, false);
		else
			SelectByHit(size.Width, size.Height, false, HitState);

		Selection.DrawAllSafely(g);
		g.Dispose();
		myUpdatedByAddObject = true;
		LastMousePoint = p;
		return true;
	}

	internal bool MouseUpAt(Point p, bool addObject) {
		return HandleMouseUp(p, addObject, false);
		}
	/// <summary>
	/// A Capture hit keeps the drag armed and returns false. A drag that never moved is treated as
	/// a click and only updates the selection. Cancelling erases the outline and then either
	/// commits a zero move or deletes the selection while AnnotationType is set. Otherwise the
	/// final offsets are committed and the area saved at mouse-down is invalidated.
	/// </summary>
	internal bool HandleMouseUp(Point p, bool addObject, bool cancel) {
		Size size;
		GraphicsEx	g;

		if (!myAddObjectAutoUpdate)
			return false;

		if ((HitState & HitFlag.Capture) == HitFlag.Capture)
			return false;

		myAddObjectAutoUpdate = false;
		if (!myUpdatedByAddObject) {
			SelectObject(HitObject, (HitState & HitFlag.Multi) == HitFlag.Multi, (HitState & HitFlag.Select) == HitFlag.Select);
			return true;
			}

		if (cancel) {
			g = new GraphicsEx(Container.CreateGraphics());
			Selection.DrawAllSafely(g);
			g.Dispose();
			if (AnnotationType == null)
				SelectRange(0, 0, true);
			else
				DeleteSelected();
			return true;
			}

		size = new Size(0, 0);
		ComputeResizeSize(ref size, p, HitState, addObject);
		if ((HitState & HitFlag.Move) == HitFlag.Move)
			SelectRange(size.Width, size.Height, true);
		else
			SelectByHit(size.Width, size.Height, true, HitState);
		ClearSelection(false);
		Container.Invalidate(myLastChangedRect);
		return true;
		}

	/// <summary>
	/// Example: mouse-down at (10,10) and p at (50,30) give (40,20). With expandSquare the larger
	/// side wins: a move drops Height to 0 for a horizontal-only drag, and a resize sets Height to
	/// 40 for a square.
	/// </summary>
	internal void ComputeResizeSize (ref Size size, Point p, HitFlag f, bool expandSquare) {
		int			width, height;

		size.Width = p.X - MouseDownPoint.X;
		size.Height = p.Y - MouseDownPoint.Y;
		if (!expandSquare)
			return;

		width = Math.Abs(size.Width);
		height = Math.Abs(size.Height);

		if (width > height) {
			if ((HitState & HitFlag.Move) != 0)
				size.Height = 0;
			else
				size.Height = size.Width;
			}
		else {
			if ((HitState & HitFlag.Move) != 0)
				size.Width = 0;
			else
				size.Width = size.Height;
			}
		}

	/// <summary>
	/// Persists the last paint's clip and plot rectangles so anchoring after a reload compares
	/// against them.
	/// </summary>
	void IPersistable.Serialize(bool serializing, IPersistBase p) {
		AnnotationHelper.SerializeRect(serializing, p, "Paint", ref myBackgroundSize);
		AnnotationHelper.SerializeRect(serializing, p, "Draw", ref myBackgroundPaintRect);
		}

	protected override void OnClear() {
		base.OnClear ();
		}

	// An object added after the extension joined the chart gets its host at once.
	protected override void OnInsertComplete(int index, object value) {
		base.OnInsertComplete(index, value);
		// Objects added while no host is set get none here.
		if (Container != null)
			((AnnotationObject)value).SetContainer(Annotations);
		}
	}
}
