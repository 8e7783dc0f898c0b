/*
 * Geometry helpers for axis-aligned ellipses and angles in degrees. They cover rounding with a
 * tolerance, degree and radian conversion, the radial gap from a point to an ellipse edge, nudging
 * a rectangle that lies inside an ellipse, wrapping angles into [0, 360), and mapping angles
 * between circle and ellipse. TryMoveRectangleClear builds on DistanceToEllipseEdge, and
 * SolveEllipseAngle builds on PointOnEllipse and AngleOfVector. No state is shared.
 */
using System;

namespace DravoTec.WinForms
{
	internal class GeometryHelper
	{
		public const double Epsilon = 1e-13;
		private GeometryHelper ()
		{
		}
		/// <summary>
		/// Epsilon shifts the value before rounding so tiny float error doesn't drop a whole unit:
		/// 2.9999999999999996 floors to 3, not 2.
		/// </summary>
		public static double FloorWithTolerance (double value)
		{
			return Math.Floor (value + Epsilon);
		}
		public static double CeilingWithTolerance (double value)
		{
			return Math.Ceiling (value - Epsilon);
		}
		public static double ToRadians (double degrees)
		{
			return degrees * Math.PI / 180.0;
		}
		public static double ToDegrees (double radians)
		{
			return radians * 180.0 / Math.PI;
		}
		/// <summary>
		/// Returns the edge radius minus the point's distance along the ray from the centre:
		/// positive inside, negative outside. The edge radius is ab/sqrt(a²sin²+b²cos²). Atan of
		/// the slope folds opposite directions together, which is harmless because only sin² and
		/// cos² are used. Example: radii 4 and 2 with the point 2 right of centre takes the axis
		/// branch and returns 4 - 2 = 2.
		/// </summary>
		public static double DistanceToEllipseEdge (int x, int y, int centerX, int centerY, int radiusX, int radiusY)
		{
			x -= centerX;
			y -= centerY;
			double angle = 0.0;
			
			// A point on either axis skips the polar formula and measures along that axis.
			if ((x == 0)||(y == 0))
			{
				return (x == 0) ? (radiusY - Math.Abs ((double)y)) : (radiusX - Math.Abs ((double)x));
			}

			double slope = y / (double)x;
			angle = Math.Atan (slope);
			double sin = Math.Sin (angle);
			double cos = Math.Cos (angle);
			double radiusXSquared = radiusX * (double)radiusX;
			double radiusYSquared = radiusY * (double)radiusY;
			double edgeDistance = Math.Sqrt ((radiusXSquared * radiusYSquared)/((radiusXSquared* sin * sin) + (radiusYSquared * cos * cos)));
			double pointDistance = Math.Sqrt (x * (double)x + y * (double)y);
			return (edgeDistance - pointDistance);
		}
		/// <summary>
		/// Returns false, leaving rect unchanged, if any corner lies outside the ellipse. Otherwise
		/// it shifts rect by half the smallest corner gap in the direction angle, which is in
		/// radians here. The int casts truncate toward zero.
		/// </summary>
		public static bool TryMoveRectangleClear (ref System.Drawing.Rectangle rect, ref System.Drawing.Rectangle ellipse, double angle)
		{
			int radiusX = ellipse.Width / 2;
			int radiusY = ellipse.Height / 2;
			// Integer division truncates, so odd spans give a centre rounded toward zero.
			int centerX = (ellipse.X + ellipse.Right) / 2;
			int centerY = (ellipse.Y + ellipse.Bottom) / 2;
			double distance = DistanceToEllipseEdge (rect.Right, rect.Y, centerX, centerY, radiusX, radiusY);
			if (distance < 0.0)
			{
				return (false);
			}

			double minDistance = distance;
			distance = DistanceToEllipseEdge (rect.Right, rect.Bottom, centerX, centerY, radiusX, radiusY);
			if (distance < 0.0)
			{
				return (false);
			}

			if (distance < minDistance)
			{
				minDistance = distance;
			}

			distance = DistanceToEllipseEdge (rect.X, rect.Bottom, centerX, centerY, radiusX, radiusY);
			if (distance < 0.0)
			{
				return (false);
			}

			if (distance < minDistance)
			{
				minDistance = distance;
			}

			distance = DistanceToEllipseEdge (rect.X, rect.Y, centerX, centerY, radiusX, radiusY);
			if (distance < 0.0)
			{
				return (false);
			}

			if (distance < minDistance)
			{
				minDistance = distance;
			}

			rect.X += (int)(minDistance * Math.Cos (angle) / 2.0);
			rect.Y += (int)(minDistance * Math.Sin (angle) / 2.0);
			return (true);
		}
		/// <summary>
		/// Wraps by repeated steps, so the loop count grows with magnitude: -30 becomes 330 and 720
		/// becomes 0.
		/// </summary>
		public static void NormalizeAngle (ref double angle)
		{
			while (angle >= 360.0)
			{
				angle -= 360.0;
			}

			while (angle < 0.0)
			{
				angle += 360.0;
			}
		}
		public static void NormalizeAngle (ref short angle)
		{
			while (angle >= 360)
			{
				// The cast is required because short arithmetic is done in int.
				angle = (short)(angle - 360);
			}

			while (angle < 0)
			{
				angle = (short)(angle + 360);
			}
		}
		public static void NormalizeAngle (ref int angle)
		{
			while (angle >= 360)
			{
				angle -= 360;
			}

			while (angle < 0)
			{
				angle += 360;
			}
		}
		/// <summary>
		/// Radii within 2 of each other are treated as a circle. Otherwise it gives the polar angle
		/// of the point at parametric angle: 45 with radii 20 and 10 gives (14.14, 7.07), about
		/// 26.57.
		/// </summary>
		public static double SolveEllipseAngle (double angle, int radiusX, int radiusY)
		{
			if (Math.Abs (radiusX - radiusY) <= 2)
			{
				return (angle);
			}

			double x;
			double y;
			PointOnEllipse (angle, radiusX, radiusY, 0, 0, out x, out y);
			double result = AngleOfVector (x, y);
			// Atan2 returns values in (-180, 180], so 300 maps to -40.9 and is lifted to 319.1.
			if ((result < 0.0) && (angle > 0.0))
			{
				result += 360.0;
			}

			return (result);
		}
		public static double AngleOfVector (double x, double y)
		{
			return (ToDegrees (Math.Atan2 (y, x)));
		}

		public static void PointOnEllipse (double angle, int radiusX, int radiusY, int centerX, int centerY, out double x, out double y)
		{
			double radians = ToRadians (angle);
			double sin = Math.Sin (radians);
			double cos = Math.Cos (radians);
			if ((sin == 0.0) && (cos == 0.0))
			{
				sin = 0.0;
				cos = 1.0;
			}

			y = centerY + radiusY * sin;
			x = centerX + radiusX * cos;
		}
		public static void PointOnEllipse (double angle, int radiusX, int radiusY, int centerX, int centerY, out int x, out int y)
		{
			double pointX;
			double pointY;
			PointOnEllipse (angle, radiusX, radiusY, centerX, centerY, out pointX, out pointY);
			// Rounds halves upward: 2.5 becomes 3 and -2.5 becomes -2.
			y = (int)Math.Floor (pointY + 0.5 );
			x = (int)Math.Floor (pointX + 0.5 );
		}

		public static double AdjustAngleForEllipse (double angle, double radiusX, double radiusY, bool flip)
		{
			if (Math.Abs (radiusX - radiusY) <= 2.0)
			{
				return (angle);
			}

			double radians = ToRadians (angle);
			double parameter = Math.Atan2 (- radiusY * radiusY * Math.Tan (radians), radiusX * radiusX);
			double sin = Math.Sin (parameter);
			double cos = Math.Cos (parameter);
			double x = radiusX * radiusY * Math.Cos (parameter + radians) / Math.Sqrt (radiusX * radiusX * sin * sin + radiusY * radiusY * cos * cos);
			double y = radiusX * radiusY * Math.Sin (parameter + radians) / Math.Sqrt (radiusX * radiusX * sin * sin + radiusY * radiusY * cos * cos);
			if (flip || ((angle < -90.0) && (angle >= -270.0)))
			{
				angle -= 180.0;
			}

			return (angle - AngleOfVector (x, y));
		}
		public static void IntegerSqrtBounds (int value, out int lower, out int upper)
		{
			double root = Math.Sqrt (value);
			lower = (int)Math.Floor (root);
			upper = (int)Math.Ceiling (root);
			// Ensures lower*upper >= value for non-squares: 7 gives 2 and 3, whose product is 6,
			// so upper becomes 4.
			if (lower * upper < value)
			{
				upper++;
			}
		}
		public static double Distance (System.Drawing.Point A, System.Drawing.Point B)
		{
			// The squared differences are summed in int before the conversion to double.
			return (Math.Sqrt ((double)((A.X - B.X) * (A.X - B.X) + (A.Y - B.Y) * (A.Y - B.Y))));
		}
	}
}
