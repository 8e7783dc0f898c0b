/*
 * Holds the currently selected annotations and applies each editing operation to every member in
 * turn. Moves, resizes, flips, rotations, attribute changes and attach modes are all forwarded
 * unchanged to each object. Reading an attribute, by contrast, consults only the first entry.
 */
namespace DravoTec.WinForms.Annotation
{
	using System.Drawing;
	using System.Windows.Forms;
	using System.Drawing.Imaging;
	using DravoTec.WinForms;
	using DravoTec.WinForms.Internal;

	public class SelectionList : AnnotationListBase
	{
        public SelectionList(Annotations annotations)
            : base(annotations)
		{
		}

		internal void CloseAll()
		{
			foreach(AnnotationObject a in this)
				a.Invalidate();
		}

		internal object GetFirstAttribute(StdAttr id, int pixels)
		{
			// Only the first selected object is read; the list must hold at least one entry.
			AnnotationObject a=this[0];
			return a.GetAttribute(id, pixels);
		}

		internal void SetAttribute(StdAttr id, int pixels, object val)
		{
			foreach(AnnotationObject a in this)
				a.SetAttribute(id, pixels, val);
		}

		internal void SetExternalUIObject(IUIObject ui)
		{
			foreach(AnnotationObject a in this)
				a.ExternalUIObject=ui;
		}

		internal System.Drawing.Rectangle GetVisibleBounds()
		{
			// Starts empty, so a selection with no visible objects yields `Rectangle.Empty`.
			System.Drawing.Rectangle rc=System.Drawing.Rectangle.Empty;
			foreach(AnnotationObject a in this)
			{
				if(!a.Visible)
					continue;
				System.Drawing.Rectangle t=a.Bounds;
				// The first visible bounds are taken as they are, because a union with the empty
				// rectangle at (0,0) would stretch the result to the origin. For example, bounds
				// (50,50,10,10) and (80,60,10,10) give (50,50,40,20).
				if(!rc.IsEmpty)
					rc=System.Drawing.Rectangle.Union(rc, t);
				else
					rc=t;
			}			
			return rc;
		}

		internal void ApplyLayout(int x, int y, bool vx, bool vy)
		{
			foreach(AnnotationObject a in this)
				a.MoveBounds(x,y,vx,vy);
		}

		internal void ApplyHitFlag(int x, int y, bool activate, HitFlag flag)
		{
			foreach(AnnotationObject a in this)
				a.ResizeBy(x, y, activate, flag);
		}

        internal void SetAttachMode(AttachMode attachMode)
        {
            foreach (AnnotationObject a in this)
                a.SetAttach(attachMode, null);
        }

		internal void ApplyFlag(bool forward, int mode)
		{
			foreach(AnnotationObject a in this)
				a.FlipBounds(forward, mode);
		}

		internal void ApplyFlagAt(bool forward, Point p)
		{
			foreach(AnnotationObject a in this)
				a.RotateBounds(forward, p);
		}

		internal void DrawAll(IGraphicsEx gx)
		{
			foreach(AnnotationObject a in this)
				a.Render(gx);
		}

		internal void DrawAllSafely(IGraphicsEx gx)
		{
            try
            {
                // A `SecurityException` ends outlining at the object that raised it; the objects
                // after it are left undrawn and the exception goes no further.
                foreach (AnnotationObject a in this)
                    a.DrawOutline(gx);
            }
            catch (System.Security.SecurityException) { }

		}
	}
}
