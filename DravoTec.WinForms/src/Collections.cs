// The chart's collections of X axes, Y axes of a pane, panes and titles.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	/// <summary>The X axes of the chart; index 0 is the main X axis.</summary>
	public sealed class AxisXCollection : AxisCollection
	{
		internal AxisXCollection(IAmbient ambient) : base(ambient)
		{
		}

		// The main axis is the primary one (Axis(isY, primary)): it sits on the near side.
		protected override Axis NewMainAxis()
		{
			return new AxisX(true);
		}

		protected override object NewItem()
		{
			return new AxisX();
		}

		public new AxisX this[int index]
		{
			get { return (AxisX)base[index]; }
		}

		public void Add(AxisX axis)
		{
			base.Add(axis);
		}

		internal IUIObject Test(MarkerPainter painter, Rectangle[] rects, int x, int y, bool strict)
		{
			return FindAxisObjectAt(painter, rects, x, y, strict);
		}

		internal void PaintBackground(MarkerPainter painter)
		{
			UpdateAxes(painter);
		}

		internal AxisPaint Paint(MarkerPainter painter, Rectangle[] rects, AxisPaint flags)
		{
			return PaintAxes(painter, rects, flags);
		}
	}

	/// <summary>The Y axes of one pane; index 0 is the pane's main Y axis.</summary>
	public sealed class AxisYCollection : AxisCollection
	{
		private readonly Pane pane;

		internal AxisYCollection(IAmbient ambient, Pane pane) : base(ambient)
		{
			this.pane = pane;
			foreach (AxisY axis in this)
				axis.SetPane(pane);
		}

		/// <summary>A Y axis belongs to the pane of the collection that holds it.</summary>
		protected override void PrepareItemBeforeAdding(object item, int index)
		{
			base.PrepareItemBeforeAdding(item, index);
			AxisY axis = item as AxisY;
			if (axis != null && pane != null)
				axis.SetPane(pane);
		}

		internal Pane Pane
		{
			get { return pane; }
		}

		protected override Axis NewMainAxis()
		{
			return new AxisY(true);
		}

		protected override object NewItem()
		{
			return new AxisY();
		}

		public new AxisY this[int index]
		{
			get { return (AxisY)base[index]; }
		}

		public void Add(AxisY axis)
		{
			base.Add(axis);
		}
	}

	/// <summary>The panes of the chart, stacked along the value axis; there is always at least one.</summary>
	public sealed class PaneCollection : RequiresAmbientCollection, IPersistable, IListPersist
	{
		internal PaneCollection(IAmbient ambient) : base(ambient, true, RepaintFlags.Layout | RepaintFlags.Axes | RepaintFlags.Paint)
		{
			Add(new Pane(ambient));
		}

		protected override object NewItem()
		{
			return new Pane(Ambient);
		}

		public new Pane this[int index]
		{
			get { return (Pane)base[index]; }
		}

		public void Add(Pane pane)
		{
			base.Add(pane);
		}

		// As AxisCollection: a list read back puts the pane at index 0 in the place of the main
		// pane, which Clear keeps, and adds the others.
		int IListPersist.GetIndexes(out string[] names)
		{
			names = new string[] { "index" };
			return 1;
		}

		void IListPersist.SetItem(int[] indexes, object item)
		{
			if (indexes[0] == 0)
				base[0] = item;
			else
				base.Add(item);
		}

		void IListPersist.EnumeratedItemToIndex(object item, out int[] indexes, out object key)
		{
			indexes = new int[] { item == null ? 0 : IndexOf(item) };
			key = item;
		}

		object IListPersist.ItemFromIndex(int[] indexes)
		{
			while (indexes[0] >= Count)
				base.Add(NewItem());
			return base[indexes[0]];
		}

		/// <summary>The visible pane whose area holds the point x, y, or null.</summary>
		public Pane HitTest(int x, int y)
		{
			if (Ambient == null)
				return null;
			foreach (Pane pane in this)
				if (pane.Visible && pane.GetInnerRectangle(Ambient.ScaleInfo).Contains(x, y))
					return pane;
			return null;
		}

		public override void Clear()
		{
			// The main pane stays throughout, so a repaint asked for meanwhile still finds it.
			while (Count > 1)
				base.RemoveAt(Count - 1);
		}

		public override void RemoveAt(int index)
		{
			if (index != 0)
				base.RemoveAt(index);
		}

		/// <summary>The splitter between two panes under the point, or null.</summary>
		internal PaneSplitter SplitterAt(int x, int y)
		{
			if (Count < 2 || Ambient == null)
				return null;
			ScaleInfoBase scaleInfo = Ambient.ScaleInfo;
			for (int i = 1; i < Count; i++)
			{
				Rectangle inner = this[i].GetInnerRectangle(scaleInfo);
				if (inner.IsEmpty)
					continue;
				int edge = scaleInfo.m_bHorizontal ? inner.Left : inner.Bottom;
				int pos = scaleInfo.m_bHorizontal ? x : y;
				if (Math.Abs(pos - edge) <= 2)
					return new PaneSplitter(this, i - 1, i);
			}
			return null;
		}

		internal IUIObject Test(MarkerPainter painter, Rectangle[] rects, int x, int y, bool searchChildren)
		{
			foreach (Pane pane in this)
			{
				IUIObject hit = pane.HitTest(painter, rects, x, y, searchChildren);
				if (hit != null)
					return hit;
			}
			return null;
		}

		internal void PaintBackground(MarkerPainter painter, IAdornment background, bool hasAxes)
		{
			foreach (Pane pane in this)
				pane.PaintContent(painter, background, hasAxes);
		}

		internal AxisPaint Paint(MarkerPainter painter, Rectangle[] rects, AxisPaint flags)
		{
			AxisPaint result = AxisPaint.None;
			foreach (Pane pane in this)
				result |= pane.PaintBefore(painter, rects, flags);
			return result;
		}

		void IPersistable.Serialize(bool saving, IPersistBase persist)
		{
			int count = Count;
			persist.Serialize("Count", ref count, 1);
			for (int i = 0; i < count; i++)
			{
				if (!saving && i >= Count)
					Add(new Pane(Ambient));
				persist.Serialize("Pane" + i.ToString(System.Globalization.CultureInfo.InvariantCulture), this[i], "Pane", ObjFlags.Existing);
			}
		}

	}

	/// <summary>The splitter between two panes: dragging it moves the share of the plot area between them.</summary>
	internal sealed class PaneSplitter : IUIObjectTrack
	{
		private readonly PaneCollection panes;
		private readonly int first, second;
		private int start;

		internal PaneSplitter(PaneCollection panes, int first, int second)
		{
			this.panes = panes;
			this.first = first;
			this.second = second;
		}

		HitType IHitTestElement.HitType { get { return HitType.HSplit; } }
		object IHitTestElement.ContextData { get { return panes[second]; } }
		int IUIObject.GetCommandMenu() { return 0; }
		void IUIObject.OnCommandEvent(object sender, CommandsEventArgs e, ref bool handled) { }
		string IUIObject.GetString(UIString which) { return null; }
		object IUIObject.GetValue(UIValue which) { return null; }
		bool IUIObject.MouseTrack(int x, int y) { return true; }

		UITrackDirection IUIObjectTrack.BeginMouseTrack(int x, int y)
		{
			bool horizontal = panes.Ambient.ScaleInfo.m_bHorizontal;
			start = horizontal ? x : y;
			return horizontal ? UITrackDirection.Horizontal : UITrackDirection.Vertical;
		}

		void IUIObjectTrack.MouseTracking(int x, int y)
		{
		}

		/// <summary>Moves the proportion of the two panes by the distance dragged.</summary>
		void IUIObjectTrack.EndMouseTrack(int x, int y)
		{
			ScaleInfoBase scaleInfo = panes.Ambient.ScaleInfo;
			int end = scaleInfo.m_bHorizontal ? x : y;
			Pane a = panes[first], b = panes[second];
			Rectangle ra = a.GetInnerRectangle(scaleInfo), rb = b.GetInnerRectangle(scaleInfo);
			int size = scaleInfo.m_bHorizontal ? ra.Width + rb.Width : ra.Height + rb.Height;
			if (size <= 0)
				return;
			double total = a.Proportion + b.Proportion;
			double delta = (end - start) * total / size;
			if (!scaleInfo.m_bHorizontal)
				delta = -delta;
			double pa = Math.Max(0.05 * total, Math.Min(0.95 * total, a.Proportion - delta));
			a.Proportion = pa;
			b.Proportion = total - pa;
		}
	}

	/// <summary>The titles of the chart, or of a dockable bar.</summary>
	public sealed class TitleCollection : RequiresAmbientCollection, IPersistable
	{
		public TitleCollection() : this(null)
		{
		}

		internal TitleCollection(IAmbient ambient) : base(ambient, true, RepaintFlags.Layout | RepaintFlags.Paint)
		{
		}

		protected override object NewItem()
		{
			return new TitleDockable();
		}

		public new Title this[int index]
		{
			get { return (Title)base[index]; }
		}

		public void Add(Title title)
		{
			base.Add(title);
		}

		/// <summary>The first title docked at dock that carries flag, or null.</summary>
		internal Title FindTitle(DockArea dock, AdornmentFlags2 flag)
		{
			foreach (Title title in this)
			{
				if (title.Dock == dock && (title.Flags & flag) != 0)
					return title;
			}
			return null;
		}

		/// <summary>Measures the titles and takes their room from the margins of rc; gives the height of the vertical ones.</summary>
		internal int CalcItemHeights(IGraphicsEx graphics, RepaintFlags flags, ref Rectangle rc)
		{
			int width = 0;
			foreach (Title title in this)
				title.CalculateLayout(graphics, flags, ref rc, ref width);
			return width;
		}

		internal void Paint(MarkerPainter painter, Rectangle[] rects)
		{
			Rectangle empty = Rectangle.Empty;
			foreach (Title title in this)
				title.Paint(painter, rects, ref empty, !painter.m_scaleInfo.IsPrinting, HighlightState.Normal);
		}

		/// <summary>The title painted under the painter's detection point, or null.</summary>
		internal IUIObject Test(MarkerPainter painter, Rectangle[] rects)
		{
			foreach (Title title in this)
			{
				Rectangle empty = Rectangle.Empty;
				painter.ResetDetect();
				title.Paint(painter, rects, ref empty, true, HighlightState.Normal);
				if (painter.DetectCheck())
					return title;
			}
			return null;
		}

		void IPersistable.Serialize(bool saving, IPersistBase persist)
		{
			int count = Count;
			persist.Serialize("Count", ref count, 0);
			// The chart saves the titles as a list too; read back, they come from here, as the
			// docked titles they were (the list's items would be plain titles, and doubled).
			if (!saving)
				Clear();
			for (int i = 0; i < count; i++)
			{
				Title title = !saving ? new TitleDockable() : this[i];
				title = (Title)persist.Serialize("Title" + i.ToString(System.Globalization.CultureInfo.InvariantCulture), title, "TitleDockable", ObjFlags.None);
				if (!saving)
					Add(title);
			}
		}

	}

	/// <summary>A chart title that can be docked at any side.</summary>
	public class TitleDockable : Title
	{
		public TitleDockable()
		{
		}

		public TitleDockable(string text) : this()
		{
			Text = text;
		}

		[DefaultValue(DockArea.Top)]
		public new DockArea Dock
		{
			get { return base.Dock; }
			set { base.Dock = value; }
		}

		/// <summary>The title spans the plot area only, not the room of the value axis beside it.</summary>
		[DefaultValue(true)]
		public bool PlotAreaOnly
		{
			get { return (Flags & AdornmentFlags2.IgnoreYAxis) != 0; }
			set { Flags = value ? Flags | AdornmentFlags2.IgnoreYAxis : Flags & ~AdornmentFlags2.IgnoreYAxis; Repaint(); }
		}
	}
}
