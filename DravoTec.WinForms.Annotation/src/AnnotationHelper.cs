namespace DravoTec.WinForms.Annotation
{
	using System.Drawing;
	using DravoTec.WinForms.Internal;

	/// <summary>Rectangle, line and persistence helpers shared by the annotation objects.</summary>
	internal static class AnnotationHelper
	{
		/// <summary>Scales every coordinate of r from the source to the destination resolution.</summary>
		internal static void ScaleRect(ref Rectangle r, Point dst, Point src)
		{
			if (src.X == 0 || src.Y == 0 || dst == src)
				return;
			r = Rectangle.FromLTRB(r.Left * dst.X / src.X, r.Top * dst.Y / src.Y, r.Right * dst.X / src.X, r.Bottom * dst.Y / src.Y);
		}

		internal static bool IsEmptyRect(Rectangle r)
		{
			return r.Width == 0 || r.Height == 0;
		}

		internal static void InflateRect(ref Rectangle r, int dx, int dy)
		{
			r.Inflate(dx, dy);
		}

		internal static Direction SetFlag(Direction options, Direction flag, bool value)
		{
			return value ? options | flag : options & ~flag;
		}

		/// <summary>Moves the rectangle by the drag from p1 to p2.</summary>
		internal static void UpdateBounds(ref Rectangle r, Point p1, Point p2)
		{
			r.Offset(p2.X - p1.X, p2.Y - p1.Y);
		}

		/// <summary>Reads or writes a rectangle as four values named with the prefix.</summary>
		internal static void Serialize(bool saving, IPersistBase persist, string prefix, ref Rectangle r)
		{
			int x = r.X, y = r.Y, width = r.Width, height = r.Height;
			persist.Serialize(prefix + "X", ref x, 0);
			persist.Serialize(prefix + "Y", ref y, 0);
			persist.Serialize(prefix + "Width", ref width, 0);
			persist.Serialize(prefix + "Height", ref height, 0);
			if (!saving)
				r = new Rectangle(x, y, width, height);
		}

		internal static void SerializeRect(bool saving, IPersistBase persist, string name, ref Rectangle r)
		{
			Serialize(saving, persist, name, ref r);
		}

		/// <summary>
		/// Clips the line p1-p2 to the rectangle (Liang-Barsky); returns false when no part of it
		/// lies inside.
		/// </summary>
		internal static bool ClipLine(ref Point p1, ref Point p2, ref Rectangle r)
		{
			double t0 = 0, t1 = 1;
			double dx = p2.X - p1.X, dy = p2.Y - p1.Y;
			double[] p = { -dx, dx, -dy, dy };
			double[] q = { p1.X - r.Left, r.Right - 1 - p1.X, p1.Y - r.Top, r.Bottom - 1 - p1.Y };
			for (int i = 0; i < 4; i++)
			{
				if (p[i] == 0)
				{
					if (q[i] < 0)
						return false;
					continue;
				}
				double t = q[i] / p[i];
				if (p[i] < 0)
				{
					if (t > t1)
						return false;
					if (t > t0)
						t0 = t;
				}
				else
				{
					if (t < t0)
						return false;
					if (t < t1)
						t1 = t;
				}
			}
			Point start = p1;
			p1 = new Point((int)System.Math.Round(start.X + t0 * dx), (int)System.Math.Round(start.Y + t0 * dy));
			p2 = new Point((int)System.Math.Round(start.X + t1 * dx), (int)System.Math.Round(start.Y + t1 * dy));
			return true;
		}
	}
}
