// The 3D view of a chart: on or off, rotation angles, perspective, depth, clustering and shadows.
using System;
using System.ComponentModel;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	/// <summary>
	/// The chart's 3D settings. When rotated, points are turned by AngleX around the horizontal
	/// axis and AngleY around the vertical axis (degrees).
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class Attributes3D : IPersistable
	{
		private IAmbient ambient;
		private bool enabled;
		private bool rotated;
		private bool cluster;
		private int angleX = 30;
		private int angleY = 45;
		private int perspective;
		private int depth = 100;
		private int boxThickness;
		private Shadow shadow = Shadow.Fixed;

		public Attributes3D()
		{
		}

		internal Attributes3D(IAmbient ambient)
		{
			this.ambient = ambient;
		}

		private void Repaint()
		{
			if (ambient != null)
				ambient.InvalidateComponents(RepaintFlags.View3D | RepaintFlags.Layout | RepaintFlags.Recalculate | RepaintFlags.Paint);
		}

		[DefaultValue(false)]
		public bool Enabled
		{
			get { return ambient != null ? ambient.GlobalAttributes.IsFlag(AttributesFlags.Show3D) : enabled; }
			set { enabled = value; if (ambient != null) ambient.GlobalAttributes.SetFlag(AttributesFlags.Show3D, value); Repaint(); }
		}

		[DefaultValue(false)]
		public bool Rotated
		{
			get { return rotated; }
			set { rotated = value; Repaint(); }
		}

		[DefaultValue(false)]
		public bool Cluster
		{
			get { return ambient != null ? ambient.GlobalAttributes.IsFlag(AttributesFlags.Cluster) : cluster; }
			set { cluster = value; if (ambient != null) ambient.GlobalAttributes.SetFlag(AttributesFlags.Cluster, value); Repaint(); }
		}

		[DefaultValue(30)]
		public int AngleX
		{
			get { return angleX; }
			set { angleX = ((value % 360) + 360) % 360; Repaint(); }
		}

		[DefaultValue(45)]
		public int AngleY
		{
			get { return angleY; }
			set { angleY = ((value % 360) + 360) % 360; Repaint(); }
		}

		[DefaultValue(0)]
		public int Perspective
		{
			get { return perspective; }
			set { perspective = Math.Max(0, Math.Min(100, value)); Repaint(); }
		}

		[DefaultValue(100)]
		public int Depth
		{
			get { return depth; }
			set { depth = Math.Max(0, value); Repaint(); }
		}

		/// <summary>The thickness of the walls and floor of a 3D chart, in logical pixels.</summary>
		[DefaultValue(0)]
		public int BoxThickness
		{
			get { return boxThickness; }
			set { boxThickness = Math.Max(0, value); Repaint(); }
		}

		[DefaultValue(Shadow.Fixed)]
		public Shadow Shadow
		{
			get { return shadow; }
			set { shadow = value; Repaint(); }
		}

		/// <summary>The angle of the depth axis on screen when rotated.</summary>
		internal double CombinedAngle
		{
			get { return Math.Atan2(Math.Sin(angleX * Math.PI / 180.0), Math.Sin(angleY * Math.PI / 180.0)) * 180.0 / Math.PI; }
		}

		/// <summary>Turns a centre-relative point by the view angles.</summary>
		internal void RotatePoint(ref Point3D p)
		{
			double ay = angleY * Math.PI / 180.0;
			double ax = angleX * Math.PI / 180.0;
			double x = p.x * Math.Cos(ay) - p.z * Math.Sin(ay);
			double z = p.x * Math.Sin(ay) + p.z * Math.Cos(ay);
			double y = p.y * Math.Cos(ax) - z * Math.Sin(ax);
			z = p.y * Math.Sin(ax) + z * Math.Cos(ax);
			p.x = (int)Math.Round(x);
			p.y = (int)Math.Round(y);
			p.z = (int)Math.Round(z);
		}

		internal Attributes3D Clone()
		{
			return (Attributes3D)MemberwiseClone();
		}

		void IPersistable.Serialize(bool saving, IPersistBase persist)
		{
			// On and clustered are the chart's attribute flags (written again with its series attributes).
			enabled = Enabled;
			cluster = Cluster;
			persist.Serialize("Enabled", ref enabled, false);
			persist.Serialize("Rotated", ref rotated, false);
			persist.Serialize("Cluster", ref cluster, false);
			persist.Serialize("AngleX", ref angleX, 30);
			persist.Serialize("AngleY", ref angleY, 45);
			persist.Serialize("Perspective", ref perspective, 0);
			persist.Serialize("Depth", ref depth, 100);
			persist.Serialize("BoxThickness", ref boxThickness, 0);
			shadow = (Shadow)persist.Serialize("Shadow", shadow, Shadow.Fixed);
		}
	}
}
