/*
 * Mutable rectangle stored as left, top, right and bottom edges. It converts to Rectangle and
 * compares edge by edge. Its inflate and deflate helpers treat the four fields as margins rather
 * than edges.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace DravoTec.WinForms.Internal
{
	#region RECT

	public struct RECT
	{	
		public RECT(int l, int t, int r, int b)
		{
			left = l;
			top = t;
			right = r;
			bottom = b;
		}

		/// <summary>
		/// True only when both width and height are zero; zero width with nonzero height is not
		/// empty.
		/// </summary>
		public bool IsEmpty()
			{ return left == right && top == bottom; }

		public int Width
		{
			get { return right - left; }
		}

		public int Height
		{
			get { return bottom - top; }
		}

		public void Inflate(int nx, int ny)
		{
			left -= nx;
			right += nx;
			top -= ny;
			bottom += ny;
		}

		public static implicit operator Rectangle(RECT r)
		{
			return new Rectangle(r.left, r.top, r.right - r.left, r.bottom - r.top);
		}

		public override string ToString()
		{ 
			return string.Format(CultureInfo.CurrentCulture, "{0},{1},{2},{3}", left, top, right, bottom); 
		}

		public void SetEmpty()
			{ left = top = right = bottom = 0; }

		public void SetRect(int l, int t, int r, int b)
		{
			left = l;
			top = t;
			right = r;
			bottom = b;
		}

		/// <summary>
		/// Both far edges are inclusive, so for (0,0,10,10) the point (10,10) counts as inside.
		/// </summary>
		public bool Contains(int x, int y)
		{
			return x >= left && x <= right && y >= top && y <= bottom;
		}

		/// <summary>
		/// Treats the fields as margins. With left 2, top 3, right 4 and bottom 5, a Rectangle at
		/// (10,10) sized 20x20 becomes (8,7) sized 26x28.
		/// </summary>
		public void InflateRectangle(ref Rectangle r)
		{
			r.X -= left;
			r.Y -= top;
			r.Width += left + right;
			r.Height += top + bottom;
		}

		/// <summary>
		/// Inverse of InflateRectangle; width or height goes negative when the margins exceed the
		/// size.
		/// </summary>
		public void DeflateRectangle(ref Rectangle r)
		{
			r.X += left;
			r.Y += top;
			r.Width -= left + right;
			r.Height -= top + bottom;
		}

		/// <summary>
		/// Applies only the horizontal and/or vertical margins, as selected by the flags.
		/// </summary>
		public void DeflateRectangle(ref Rectangle r, bool bHorz, bool bVert)
		{
			if(bVert)
			{
				r.Y += top;
				r.Height -= top + bottom;
			}

			if(bHorz)
			{
				r.X += left;
				r.Width -= left + right;
			}
		}

		/// <summary>
		/// Sum of the four edges, so differently placed rectangles with equal sums share a hash;
		/// Equals still compares each edge.
		/// </summary>
		public override int GetHashCode()
		{
			return left + top + right + bottom;
		}

		public override bool Equals(object obj)
		{
			if(obj == null || this.GetType() != obj.GetType())
				return false;

			RECT rOther = (RECT) obj;
			return this.Equals(ref rOther);
		}

		public bool Equals(ref RECT r)
		{
			return left == r.left && top == r.top && right == r.right && bottom == r.bottom;
		}

		public static bool operator == (RECT a, RECT b)
			{ return  a.Equals(ref b); }

		public static bool operator != (RECT a, RECT b)
			{ return !a.Equals(ref b); }
		
		public int left;
		public int top;
		public int right;
		public int bottom;
	}
	#endregion
}
