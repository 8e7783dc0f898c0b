using System;
using System.Drawing;

namespace DravoTec.WinForms
{
	/// <summary>
	///   An abstract object that represent an off-screen buffer where the chart
	///   is rendered.
	/// </summary>
	public abstract class GraphicsBuffer:IDisposable
	{
		/// <summary>
		///		Initializes an instance of this class.
		/// </summary>
		/// <remarks>Only derived classes can be instantiated.</remarks>
		protected GraphicsBuffer()
		{
		}

		/// <summary>
		///		Prepare the buffer for using.
		/// </summary>
		/// <param name="dest">
		///		A Graphics object that will be used to render the buffer
		///     content onto the destination device afterards.
		///	</param>
		/// <param name="width">
		///		Requested buffer width in pixels.
		///	</param>
		/// <param name="height">
		///		Requested buffer height in pixels.
		///	</param>
		/// <returns>
		///		A Graphics object to be used for off-screen painting.
		///	</returns>
		public abstract Graphics RequestBuffer(Graphics dest, int width, int height);

		/// <summary>
		///		Returns a Bitmap object containing the buffer image.
		/// </summary>
		/// <param name="bTakeOwnership">
		///		If True, the ownership of the bitmap object is
		///     transferred to the caller; otherwise, ownership remains
		///     with the object and the bitmap will be disposed when the
		///     buffer object is disposed.
		///	</param>
		/// <returns>
		///		A Bitmap object containing the buffer image.
		///	</returns>
		public abstract Bitmap PaintBuffer(bool bTakeOwnership);

		/// <summary>
		///		Performs semi-finalization cleanup of the object and releases the
		///     underlying resources taken by RequestBuffer method.
		/// </summary>
		public abstract void Dispose();
	}

	/// <summary>
	///		Off-screen buffer for chart rendering.
	/// </summary>
	/// <remarks>
	///		This is a default, lightweight implementation. 
	///	</remarks>
	internal sealed class BitmapGraphicsBuffer : GraphicsBuffer
	{
		/// <summary>
		/// Owned by this buffer until PaintBuffer hands it over; it is null after a take-ownership
		/// call or after Dispose.
		/// </summary>
		private Bitmap bitmap;

		private Graphics graphics;

		/// <summary>
		///		Prepare the detail buffer for using.
		/// </summary>
		/// <param name="dest">
		///		A Graphics object that will be used to render the buffer
		///     content onto the destination device afterards.
		///	</param>
		/// <param name="width">
		///		Requested buffer width in pixels.
		///	</param>
		/// <param name="height">
		///		Requested buffer height in pixels.
		///	</param>
		/// <returns>
		///		A Graphics object to be used for off-screen painting.
		///	</returns>
		public override Graphics RequestBuffer(Graphics dest, int width, int height)
		{
			// dest is unused.
			this.bitmap = new Bitmap(width, height);
			// The Graphics draws into the bitmap, so it has to be disposed before the bitmap is,
			// and it must not outlive it.
			this.graphics = Graphics.FromImage(this.bitmap);
			return this.graphics;
		}

		/// <summary>
		///		Returns a Bitmap object containing the detail image.
		/// </summary>
		/// <param name="bTakeOwnership">
		///		If True, the ownership of the bitmap object is
		///     transferred to the caller; otherwise, ownership remains
		///     with the object and the bitmap will be disposed when the
		///     buffer object is disposed.
		///	</param>
		/// <returns>
		///		A Bitmap object containing the buffer image.
		///	</returns>
		public override Bitmap PaintBuffer(bool bTakeOwnership)
		{
			// When ownership is kept, the same bitmap is returned on every call and is still
			// disposed along with this buffer, so callers must not keep it past Dispose.
			Bitmap retVal = this.bitmap;
			if (bTakeOwnership)
			{
				// Clearing the field stops Dispose from releasing a bitmap the caller now owns; a
				// later call returns null until RequestBuffer runs again.
				this.bitmap = null;
			}
			return retVal;
		}

		/// <summary>
		///		Performs semi-finalization cleanup of the object and releases the
		///     underlying resources taken by RequestBuffer method.
		/// </summary>
		public override void Dispose()
		{
			// The Graphics is released first because it draws into the bitmap; each field is
			// nulled so that calling Dispose twice does nothing.
			if (this.graphics != null)
			{
				this.graphics.Dispose();
				this.graphics = null;
			}
			if (this.bitmap != null)
			{
				this.bitmap.Dispose();
				this.bitmap = null;
			}
		}
	}
}
