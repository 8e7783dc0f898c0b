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
		/// <summary>
		/// Detaches the annotation object.
		/// </summary>
		public void Detach()
		{
			// Clears the attach fractions; the current pixel bounds are kept.
			SetAttach(AttachMode.None, null);
		}
		
		/// <summary>
		/// Aligns the annotation object to the specified horizontal and vertical points that are a fractions of the
		/// diagram's plot area boundaries (bounds of the area where axes and data series are drawn).
		/// </summary>
		/// <param name="horizontalAlignment">An horizontal alignment which determines which corner of the annotation
		/// object will be aligned to the specified point.</param>
		/// <param name="dx">A left-right position in double between 0.0 and 1.0</param>
		/// <param name="verticalAlignment">A vertical alignment which determines which corner of the annotation
		/// object will be aligned to the specified point.</param>
		/// <param name="dy">A top-bottom position in double between 0.0 and 1.0</param>
		public void Attach(StringAlignment horizontalAlignment, double dx, StringAlignment verticalAlignment, double dy)
		{
			this.HorizontalAlignment = horizontalAlignment;
			this.VerticalAlignment = verticalAlignment;
			// The fractions are stored as given and the pixel bounds are not recomputed here;
			// Refresh or a later drag places the object.
			SetAttach( AttachMode.Point, new double[] {dx, dy} );
		}

		/// <summary>
		/// Aligns the annotation object to the specified point that is a fraction of the
		/// diagram's plot area boundaries (bounds of the area where axes and data series are drawn).
		/// </summary>
		/// <param name="dx">A left-right position in double between 0.0 and 1.0</param>
		/// <param name="dy">A top-bottom position in double between 0.0 and 1.0</param>
		public void Attach(double dx, double dy)
		{
			HorizontalAlignment = StringAlignment.Center;
			VerticalAlignment = StringAlignment.Center;
			SetAttach( AttachMode.Point, new double[] {dx, dy} );
		}


		/// <summary>
		/// Links the annotation object to the specified points (left-top and right-bottom) that are a fractions
		/// of the diagram's plot area boundaries (bounds of the area where axes and data series are drawn).
		/// </summary>
		/// <param name="dxLeft">A left position in double between 0.0 and 1.0 where the left boundary is associated</param>
		/// <param name="dyTop">A top position in double between 0.0 and 1.0 where the top boundary is associated</param>
		/// <param name="dxRight">A right position in double between 0.0 and 1.0 where the right boundary is associated</param>
		/// <param name="dyBottom">A bottom position in double between 0.0 and 1.0 where the bottom boundary is associated</param>
		public void Attach(double dxLeft, double dyTop, double dxRight, double dyBottom)
		{
			// Each edge tracks its own fraction, so the object stretches when the plot area
			// resizes.
			SetAttach( AttachMode.Elastic, new double[] {dxLeft, dyTop, dxRight, dyBottom} );
		}

		/// <summary>
		/// Refreshes the annotation object.
		/// </summary>
		public void Refresh()
		{
			// A zero drag makes ApplyDrag recompute the pixel bounds from the attach fractions
			// without moving or scaling.
			if (AttachState != AttachMode.None)
				ApplyDrag( new Point(0, 0), new Point(0, 0) );
			Invalidate();
		}

		internal Size Size
		{
			get { return new Size(LayoutBounds.Right - LayoutBounds.Left, LayoutBounds.Bottom - LayoutBounds.Top); }
		}

		internal Point Position
		{
			get { return new Point(LayoutBounds.Left, LayoutBounds.Top); }
		}
	}
}
