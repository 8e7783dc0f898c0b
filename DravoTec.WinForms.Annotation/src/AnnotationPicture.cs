/*
 * Shows a bitmap inside a bordered annotation rectangle. The image is drawn at its own size,
 * stretched, or tiled according to the mode. `Picture`'s setter is the single point that releases
 * the previous image and its stream and caches the image's pixel size in `_imw` and `_imh`.
 * Painting, `SizeToFit` and serialization all read that cached size.
 */
namespace DravoTec.WinForms.Annotation
{
	using System;
	using System.IO;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Security.Permissions;
    using DravoTec.WinForms;
	using DravoTec.WinForms.DataGridDesign;
	using DravoTec.WinForms.Internal;

	public sealed class AnnotationPicture : AnnotationObject
	{
		System.Drawing.Image _p;
		/// <summary>
		/// Stream the current image was decoded from; it stays open while the image is in use and
		/// is closed in `Free`.
		/// </summary>
		Stream _ps;
		int _imw, _imh;
		AnnImageMode _md;

		public AnnotationPicture():
			base()
		{
			_md = AnnImageMode.Original;
		}

		public AnnotationPicture(System.Drawing.Image
			pic):
			this()
		{
			Picture=pic;
			SizeToFit();
		}

		protected override void IntPaint(IGraphicsEx gx,
			bool hitTest,
			Rectangle r)
		{
			Rectangle rc=NormalizeRect(r);
			if(hitTest)
			{
				// For hit testing, the whole rectangle is filled solid, so any point inside it
				// counts as a hit.
				gx.FillRectangle(Brushes.Black, rc);
				return;
			}
			gx.FillRectangle(FillBrush, rc.X, rc.Y, rc.Width,
				rc.Height);
			gx.DrawRectangle(BorderPen, rc.Left, rc.Top, rc.Width,
				rc.Height);
			if(_p==null)
				return;
			int szw=0,szh=0;
			int lw, lh;
			bool fth=false;
			double dpix=0.0,dpiy=0.0;
			Graphics g=gx.Graphics;
			Size s=Size;
			Color c=BorderLine.Color;
			if(c.A!=0)
			{
				// A visible border shrinks the drawable area by twice its width less one: a
				// 2-pixel border removes 3 pixels in each direction.
				int dim=BorderLine.Width*2-1;
				s.Width-=dim;
				s.Height-=dim;
			}
			AnnImageMode md=_md;
			switch(md)
			{
				// Stretch maps the whole image onto the whole available area.
				case AnnImageMode.Stretch:
					szw=s.Width;
					szh=s.Height;
					lw=_imw;
					lh=_imh;
					break;
				default:
					if(_md==AnnImageMode.Tile)
						fth=true;
					dpix=0.0003937007874016*g.DpiX;
					dpiy=0.0003937007874016*g.DpiY;
					szw=_imw;
					szh=_imh;
					// In the other modes the image keeps its pixel size but is clipped to the
					// available area.
					szw=Math.Min(szw, s.Width);
					szh=Math.Min(szh, s.Height);
					lw=(int)(szw/dpix);
					lh=(int)(szh/dpiy);
					break;
			}
			// annotations can be rendered upside down and/or inverted
			// so we need to take care of this here
			bool inv=r.Left>r.Right, fl=r.Top>r.Bottom;
			int xx, yy;
			xx=rc.Left+BorderLine.Width;
			yy=rc.Top+BorderLine.Width;
			for(;;)
			{
				int sw=_md==AnnImageMode.Stretch?lw:szw;
				int sh=_md==AnnImageMode.Stretch?lh:szh;
				gx.DrawImage(_p, new Rectangle(xx, yy, szw, szh),
					inv?_imw:0, fl?_imh:0, inv?-sw:sw, 
					fl?-sh:sh, GraphicsUnit.Pixel, null);
				if(!fth)
					return;
				// the tiling mode
				xx+=szw;
				Rectangle max=LayoutBounds;
				// The next tile starts one tile width to the right. Past `LayoutBounds.Right`, it
				// wraps to the left edge of the next row, and drawing stops once past the bottom.
				if(xx>=max.Right)
				{
					xx=max.Left;
					yy+=szh;
					if(yy>=max.Bottom)
						return;
				}
				szw=_imw;
				// Edge tiles are cut to the remaining space: a tile starting at x 200 with a right
				// limit of 250 is 50 pixels wide.
				szw=Math.Min(szw, max.Right-xx);
				lw=(int)(szw/dpix);
				szh=_imh;
				szh=Math.Min(szh, max.Bottom-yy);
				lh=(int)(szh/dpiy);
			}
		}

		internal void LoadFromStream(Stream pic)
		{
			// The setter runs first because it calls `Free`, which would otherwise close the
			// stream just stored. The stream is kept because a GDI+ image decoded from a stream
			// needs that stream for the image's lifetime.
			Picture=Image.FromStream(pic);
			_ps=pic;
		}

        [
		LocalizedDescription("CFX_AnnotationPicture_Mode")
		]
		public AnnImageMode Mode
		{
			get
			{
				return _md;
			}
			set
			{
				_md=value;
			}
		}

        [
		LocalizedDescription("CFX_AnnotationPicture_Picture"),
		Editor(typeof(DravoTec.WinForms.PictureEditor), typeof(UITypeEditor)),
		LocalizedCategory("CFX_CategoryAppearance")
		]
		public System.Drawing.Image Picture
		{
			get
			{
				if(_p!=null)
					return _p;
				return null;
			}
			set
			{
				// The previous image is disposed and its stream closed before the new one is taken
				// over.
				Free();
				_p=value;
				if(value!=null)
				{
					_imw=_p.Width;
					_imh=_p.Height;
				}
			}
		}

		public void SizeToFit()
		{
			Rectangle r=ObjectRect;
			// The image size plus the border on both sides: a 100×80 image with a 2-pixel border
			// gives a 104×84 rectangle.
			r.Width=_imw+BorderLine.Width*2;
			r.Height=_imh+BorderLine.Width*2;
			ObjectRect=r;
			RefreshBounds();
		}

		protected override void Serialize(bool saving,
			IPersistBase pers)
		{
			base.Serialize(saving, pers);
			_md=(AnnImageMode)pers.Serialize("Mode",
				_md, AnnImageMode.Original);
			pers.Serialize("Picture", ref _p);
			// After loading, the cached size must be refreshed from the restored image, because
			// painting and `SizeToFit` read it.
			if(!saving && _p!=null)
			{
				_imw=_p.Width;
				_imh=_p.Height;
			}
		}

		void Free()
		{
			if(_p!=null)
			{
				_p.Dispose();
				_p=null;
			}
			if(_ps!=null)
			{
				_ps.Close();
				_ps=null;
			}
		}

		protected override void Dispose(bool disposing)
		{
			Free();
			base.Dispose(disposing);
		}
	}
}
