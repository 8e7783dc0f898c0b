using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DravoTec.WinForms.Internal;
namespace DravoTec.WinForms.Annotation
{
	/// <summary>
	/// <b>AnnotationGroup</b> allows you to encapsulate multiple <see cref="AnnotationObject"/> objects in a single container, which is itself an annotation object.
	///
	/// Intractive annotations added to a list updates dynamically when the underlying Series are altered.
	/// </summary>
	/// <remarks>
	/// <b>AnnotationGroup</b> allows you to encapsulate multiple <see cref="AnnotationObject"/> objects in a single container, which is itself an annotation object.
	///
	/// Interactive annotations added to a list update dynamically when the underlying Series are altered.
	///
	/// You may create annotations and group them together by using the designer or source code. If you use the designer, simply select all the inner annotation objects; you may draw them individually and select them or use the <i>SHIFT</i> key to select them all together just like you would do by using rectangles or circles.
	///
	/// At run-time <see cref="AnnotationGroup"/> is treated as an annotation object; each one of the embedded objects become part of the group and may not be modified separately individually by the user as groups are treated as a single object.
	/// <br />
	/// The available properties include:
	/// <list type="bullet">
	/// <item>
	/// <description><see cref="AnnotationObject.Anchor"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.AnchorY"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.AnchorX"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="Line"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="List"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="Color"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="Pattern"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.Visibility"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.Locked"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.Tag"/></description>
	/// </item>
	/// </list>
	/// <br />
	/// The available methods include:
	/// <list type="bullet">
	/// <item>
	/// <description><see cref="AnnotationObject.Clear"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.Refresh"/></description>
	/// </item>
	///	</list>
	///
	/// <note type="caution">Although annotation objects may be used in a standalone basis <b>AnnotationGroup</b> needs to be declared within the context of the <see cref="Annotation"/> object.</note>
 ///
	/// </remarks>
	public sealed class AnnotationGroup : AnnotationObject
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AnnotationGroup"/> class which is empty by deafult.
		/// </summary>
		public AnnotationGroup()
		{
			// Start with an empty member list. Members added later through AddMember or the array
			// constructor widen ObjectRect.
			Members = new SelectionList(null);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AnnotationGroup"/> class with a given list of <see cref="AnnotationObject"/> objects.
		/// </summary>
		/// <param name="annotationObjects" type="DravoTec.WinForms.Annotation.AnnotationObject[]">
		///   <para>
		/// A given list of <see cref="AnnotationObject" /> objects.
		/// </para>
		/// </param>
		public AnnotationGroup(AnnotationObject[] annotationObjects) : this()
		{
			// Add every object before measuring, so RecalcBounds sees the complete set once
			// instead of growing per add.
			for (int i = 0; i < annotationObjects.Length; ++i)
				Members.Add(annotationObjects[i]);
			// The group's rectangle is the visible bounds of all members, not a value passed in by
			// the caller.
			this.RecalcBounds();
		}

		/// <summary>
		/// Property that returns a <see cref="SelectionList"/> which references a list of the annotation objects within this <see cref="AnnotationGroup"/> object.
		/// </summary>
		public AnnotationListBase List {get {return Members;}}

		/// <summary>
		/// Every attribute, paint, hit-test and geometry call on the group is forwarded to this
		/// list.
		/// </summary>
		internal SelectionList Members;

		#region Public properties

		/// <summary>
		/// Specifies the shape and thickness of the line drawn around the annotation objects as a whole.
		/// </summary>
		public override Line Border
		{
			set {Members.SetAttribute(StdAttr.Border, 0, value);}
			// With several members, the getter reports the first member's value, while the setter
			// writes all members.
			get {return (Line) Members.GetFirstAttribute(StdAttr.Border, 0);}
		}

		/// <summary>
		/// Sets the color of the annotation object.
		/// </summary>
		/// <remarks>
		/// Defines the color for all annotations within the current <see cref="AnnotationGroup"/>.
		/// </remarks>
		public override Color Color
		{
			set {Members.SetAttribute(StdAttr.Color, 0, value);}
			get {return (Color) Members.GetFirstAttribute(StdAttr.Color, 0);}
		}
		
		/// <summary>
		/// Specifies the hatch pattern of the annotation object.
		/// </summary>
		public override HatchStyle Pattern
		{
			set {Members.SetAttribute(StdAttr.Pattern, 0, value);}
			get {return (HatchStyle) Members.GetFirstAttribute(StdAttr.Pattern, 0);}
		}

		/// <summary>
		/// This applies when the AnnotationGroup object is the first in the array <see cref="DravoTec.WinForms.Annotation.AnnotationListBase">Annnotations</see> object.
		/// It indicates if the URL applies to the Annotation of the Axis object.
		/// </summary>
		public override Link Link
		{
			get
			{
				// Reading the link also pushes the group's own link into every member, so clicks
				// on any member resolve to the same link.
				Link link = base.Link;
				Members.SetAttribute(StdAttr.Link, 0, link);
				return link;
			}
		}

		#endregion

		#region Overriden properties

		/// <summary>
		/// <b>Private</b>. For internal use.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override IUIObject ExternalUIObject
		{
			set
			{
				base.ExternalUIObject = value;
				// Members must share the group's UI object, or they would report to a different
				// host than the group.
				Members.SetExternalUIObject(value);
			}
			get {return base.ExternalUIObject;}
		}

		#endregion

		#region Overriden methods

		/// <summary>
		/// <b>Private</b>. For internal use.
		/// </summary>
		internal override object GetAttribute(StdAttr attr, int index)
		{
			return Members.GetFirstAttribute(attr, index);
		}

		/// <summary>
		/// <b>Private</b>. For internal use.
		/// </summary>
		internal override void SetAttribute(StdAttr attr, int index, object value)
		{
			Members.SetAttribute(attr, index, value);
		}

		/// <summary>
		/// <b>Private</b>. For internal use.
		/// </summary>
		protected override void IntPaint(IGraphicsEx gx, bool hitTest, Rectangle r)
		{
		}

		/// <summary>
		/// <b>Private</b>. For internal use.
		/// </summary>
		internal override HitFlag HitTest(Point pt)
		{
			if (!IsVisible)
				return HitFlag.NoHit;
			HitFlag hf;
			// Members are tried in list order, and the first non-zero hit wins, so earlier members
			// shadow later ones where they overlap.
			foreach (AnnotationObject ao in Members)
			{
				if ((hf = ao.HitTest(pt)) > 0)
					return hf;
			}
			return HitFlag.NoHit;
		}

		/// <summary>
		/// <b>Private</b>. For internal use.
		/// </summary>
		internal override bool ApplyDrag(Point from, Point to)
		{
			bool changed = base.ApplyDrag(from, to);
			foreach (AnnotationObject ao in Members)
				changed = changed | ao.ApplyDrag(from, to);
			return changed;
		}

		/// <summary>
		/// <b>Private</b>. For internal use.
		/// </summary>
		internal override void Render(IGraphicsEx gx)
		{
			object obUserData = null;
			bool restore = false;
			// Only swap the current object when a link or event handler needs to identify the
			// group as the drawn object.
			if (LinkInfo != null || Collection.HasEvent)
			{
				obUserData = gx.CurrentObject;
				gx.CurrentObject = this;
				restore = true;
			}
			if (IsVisible)
				Members.DrawAll(gx);
			// Put back the caller's object so drawing after the group is attributed correctly.
			if (restore)
				gx.CurrentObject = obUserData;
		}

		/// <summary>
		/// <b>Private</b>. For internal use.
		/// </summary>
		internal override void ResetBounds()
		{
			base.ResetBounds();
			foreach (AnnotationObject ao in Members)
				ao.ResetBounds();
		}

		/// <summary>
		/// <b>Private</b>. For internal use.
		/// </summary>
		internal override void SetContainer(Annotations annotations)
		{
			base.SetContainer(annotations);

			((AnnotationListBase) Members).Annotations = annotations;
			foreach (AnnotationObject ao in Members)
				ao.SetContainer(annotations);
		}

		/// <summary>
		/// <b>Private</b>. For internal use.
		/// </summary>
		internal override void DrawOutline(IGraphicsEx gx)
		{
			if (IsVisible)
				Members.DrawAllSafely(gx);
		}

		/// <summary>
		/// <b>Private</b>. For internal use.
		/// </summary>
		internal override bool HasText()
		{
			return true;
		}

		/// <summary>
		/// <b>Private</b>. For internal use.
		/// </summary>
		internal override void MoveBounds(int dX, int dY, bool recalc, bool redraw)
		{
			// The group's own rectangle moves first, then every member is shifted by the same dX
			// and dY.
			base.MoveBounds(dX, dY, recalc, redraw);
			Members.ApplyLayout(dX, dY, recalc, redraw);
		}

		/// <summary>
		/// <b>Private</b>. For internal use.
		/// </summary>
		internal override void ResizeBounds(int dX, int dY, bool recalc, HitFlag hf, bool redraw)
		{
			// When recalc is false, the base applies the resize to ObjectRect. Then SetBounds
			// rescales every member into the resulting rectangle.
			if (!recalc)
				base.ResizeBounds(dX, dY, recalc, hf, redraw);
			this.SetBounds(ObjectRect, recalc);
		}

		/// <summary>
		/// <b>Private</b>. For internal use.
		/// </summary>
		internal override void FlipBounds(bool horiz, int anchor)
		{
			base.FlipBounds(horiz, anchor);
			if (anchor == -1)
			{
				Rectangle r = ObjectRect;
				// The anchor is the sum of two opposite edges, twice the centre line. For example,
				// Top 10 and Bottom 50 give 60.
				anchor = horiz ? r.Top + r.Bottom : r.Left + r.Right;
			}
			Members.ApplyFlag(horiz, anchor);
		}

		/// <summary>
		/// <b>Private</b>. For internal use.
		/// </summary>
		internal override void RotateBounds(bool horiz, Point origin)
		{
			// An empty Point means no origin was given, so the group's centre is used. An explicit
			// origin at (0,0) is therefore treated the same way.
			if (origin.IsEmpty)
			{
				Rectangle r = this.ObjectRect;
				// Integer division truncates. For example, Left 10 and Right 51 give a centre X of
				// 30.
				origin.X = (r.Left + r.Right) / 2;
				origin.Y = (r.Top + r.Bottom) / 2;
			}
			base.RotateBounds(horiz, origin);
			Members.ApplyFlagAt(horiz, origin);
		}

		/// <summary>
		/// <b>Private</b>. For internal use.
		/// </summary>
		internal override void SetBounds(Rectangle r, bool update)
		{
			Size newSize = Size.Empty;
			Point origin = Point.Empty;
			Rectangle rect = Rectangle.Empty;
			// Capture the old position and size before base.SetBounds replaces them, because
			// member scaling is relative to the old frame.
			Point oldPos = this.Position;
			Size oldSize = this.Size;

			base.SetBounds(r, update);
		
			newSize.Width = r.Right - r.Left;
			newSize.Height = r.Bottom - r.Top;
			origin.X = r.Left;
			origin.Y = r.Top;

			foreach (AnnotationObject ao in Members)
			{
				rect = ao.Rectangle;
				// Each member edge keeps its proportional offset within the group. For example, an
				// old X of 100 and width of 200 with a member Left of 150, mapped to a new X of 0
				// and width of 400, gives 400*50/200+0 = 100.
				rect.Width = newSize.Width * (rect.Right - oldPos.X) / oldSize.Width - newSize.Width * (rect.Left - oldPos.X) / oldSize.Width;
				rect.X = newSize.Width * (rect.Left - oldPos.X) / oldSize.Width + origin.X;
				rect.Height = newSize.Height * (rect.Bottom - oldPos.Y) / oldSize.Height - newSize.Height * (rect.Top - oldPos.Y) / oldSize.Height;
				rect.Y = newSize.Height * (rect.Top - oldPos.Y) / oldSize.Height + origin.Y;
				ao.SetBounds(rect, update);
			}
		}

		protected override void Serialize(bool saving, IPersistBase pers)
		{
			base.Serialize (saving, pers);

			// The member list is persisted under the key "List", and on load the list is replaced
			// by the stored one.
			Members = (SelectionList) pers.Serialize("List", Members, null);
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Method checks the position of each <see cref="AnnotationObject"/> within the <see cref="AnnotationGroup"/> and recalculates the rectangle of the group based upon
		/// the smallest possible rectangle including all the children. This is useful after moving the position of any annotations children.
		/// </summary>
		public void RecalcBounds()
		{
			// Recompute from the members' visible bounds, then refresh the derived bounds so the
			// layout and committed rectangles follow.
			ObjectRect = Members.GetVisibleBounds();
			RefreshBounds();
		}
		#endregion

		#region Private code

		/// <summary>
		/// <b>Private</b>. For internal use.
		/// </summary>
		internal void AddMember(AnnotationObject ao)
		{
			Members.Add(ao);
			Rectangle r = ao.Bounds;
			Rectangle r2 = ObjectRect;
			// Only grow the rectangle to cover the new member. Existing extents are never shrunk
			// here.
			if (r.X < r2.X) { r2.Width = r2.Right - r.Left; r2.X = r.Left; }
			if (r.Right > r2.Right) 
				r2.Width = r.Right - r2.Left;
			if (r.Y < r2.Y) { r2.Height = r2.Bottom - r.Top; r2.Y = r.Top; }
			if (r.Bottom > r2.Bottom)
				r2.Height = r.Bottom - r2.Top;
			// Keep the object, layout and committed rectangles identical after adding a member.
			ObjectRect = LayoutBounds = (this.CommittedRect = r2);
		}
		#endregion
	}
}
