/*
 * Loads or saves an annotation's state through one IPersistBase routine and frees its drawing
 * objects on disposal. The same sequence of named values runs in both directions, with saving
 * choosing which.
 */
namespace DravoTec.WinForms.Annotation
{
	using DravoTec.WinForms.Internal;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.Resources;

	partial class AnnotationObject
	{
		void IPersistable.Serialize(bool saving, IPersistBase pers)
		{
			Serialize(saving, pers);
		}
		protected virtual void Serialize(bool saving, IPersistBase pers)
		{
			AnnotationHelper.Serialize(saving, pers, string.Empty, ref ObjectRect);
			AttachState = (AttachMode)pers.Serialize("Attached", AttachState, AttachMode.None);
			// AttachValues are persisted only while attached. A load passes an empty array as the
			// starting value; an unattached object keeps null.
			if (AttachState != AttachMode.None)
			{
				if (!saving)
					AttachValues = new double[0];
				AttachValues = (double[]) pers.Serialize("LogicalPosition", AttachValues, null, ObjFlags.PerSess);
			}
			else
				AttachValues = null;

			pers.Serialize("BackColor", ref FillColor);
			BorderLine = (Line) pers.Serialize("Border", BorderLine, null);
			Options = (Direction) pers.Serialize("Enable", Options, Direction.Level1 | Direction.Level2);
			LinkInfo = (Link) pers.Serialize("Link", LinkInfo, null);
			pers.Serialize("Visible", ref this.IsVisible, true);
			pers.Serialize("PaintBefore", ref this.PaintFirst, false);
			pers.Serialize("PlotAreaOnly", ref this.PlotAreaFlag, false);
			AnchorFlags = (AnchorStyles) pers.Serialize("Anchor", AnchorFlags, AnchorStyles.Left | AnchorStyles.Top);
			HorizontalAlignment = (StringAlignment) pers.Serialize("AttachHorizontal", HorizontalAlignment, StringAlignment.Center);
			VerticalAlignment = (StringAlignment) pers.Serialize("AttachVertical", VerticalAlignment, StringAlignment.Center);
			// After loading, ObjectRect is recommitted, and attach values are re-derived when a
			// host is set.
			if (!saving)
				RefreshBounds();
		}

		/// <summary>
		/// Calling Dispose() will free all the resources allocated by the object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true); 
		}
		/// <summary>
		/// Calling Dispose() will free all the resources allocated by the object.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// Releases a brush or pen still held in the shared fields.
			if (FillBrush != null)
			{
				FillBrush.Dispose();
			}
			if (BorderPen != null)
			{
				BorderPen.Dispose(); 
			}
		}
	}
}
