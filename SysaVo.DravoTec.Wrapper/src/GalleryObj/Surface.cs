/*
 * Wraps a DravoTec Surface gallery and exposes its color list and grid-line switch under wrapper
 * names.
 */
using System;
using System.Drawing;
using SysaVo.DravoTec.Wrapper.Internal;
using FX = DravoTec.WinForms.Galleries;
using System.Collections;

namespace SysaVo.DravoTec.Wrapper.GalleryObj
{
	/// <summary>
	/// Summary description for Surface.
	/// </summary>
	public sealed class Surface:BaseGallery<FX.Surface>
	{
		public Surface(FX.Surface surface):base(surface)
		{}

		public Surface():this(new FX.Surface())
		{}

		#region PropertyImplementation
		public System.Collections.ICollection Colors
		{
			get
			{
				return m_object.Colors;
			}
			set
			{
				if (value!=null)
				{
					// Any ICollection is copied element by element into a new Color array; CopyTo
					// throws if an element is not a Color, and an empty collection yields an empty
					// array.
					Color[] clrs = new Color[value.Count];
					value.CopyTo(clrs, 0);
					m_object.Colors = clrs;
				}
				else
					m_object.Colors = null;
			}
		}

		/// <summary>
		/// Maps to ShowGridLines on the DravoTec surface.
		/// </summary>
		public bool ShowBorders
		{
			get
			{
				return m_object.ShowGridLines;
			}
			set
			{
				m_object.ShowGridLines = value;
			}
		}
		#endregion

	}
}
