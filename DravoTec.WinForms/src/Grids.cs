/*
 * Holds a chart's major and minor gridline settings and its interlaced background pattern. The
 * major gridline is built at construction as a visible, dotted major line, while the minor one is
 * only created on first read of Minor. An attached ambient resolves the interlaced color and
 * receives repaint requests. Serialization always handles both gridlines, and then the interlaced
 * flag and color only when FileContents includes their section.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using DravoTec.WinForms;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	/// <summary>
	///   The gridlines and tickmarks of a chart.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class Grids : IRequiresAmbient, IPersistable
	{
		private IAmbient ambient;

		private GridLine major;

		private GridLine minor;

		private AmbientColor interlacedColor;

		private bool interlaced;

		/// <summary>
		///   Public constructor of the Grids class
		/// </summary>
		public Grids()
		{
			// Major is set first because GridLine derives its default visibility and dash style
			// from it, so later defaults match a major line.
			this.major = new GridLine();
			this.major.Major = true;
			this.major.Visible = true;
			this.major.Style = DashStyle.Dot;
			this.interlacedColor = new AmbientColor(ElementColor.HorzInterlaced);
		}

		/// <summary>
		/// Only the major line gets the ambient here; the minor line is still null and takes
		/// this.ambient when the Minor getter creates it.
		/// </summary>
		internal Grids(IAmbient ambient) : this()
		{
			this.ambient = ambient;
			AmbientUtils.SetAmbient(this.major, ambient);
		}

		void IRequiresAmbient.SetAmbient(IAmbient ambient)
		{
			this.ambient = ambient;
			AmbientUtils.SetAmbient(this.major, ambient);
			AmbientUtils.SetAmbient(this.minor, ambient);
		}

		void IPersistable.Serialize(bool store, IPersistBase persistor)
		{
			FileContents fileContents = (FileContents) persistor.FileContents;

			this.major = (GridLine) persistor.Serialize("Major", this.major, "GridLine", ObjFlags.None);
			this.minor = (GridLine) persistor.Serialize("Minor", this.minor, "GridLine", ObjFlags.None);

			// GridLine does not persist its Major flag, so a loaded major line is marked major
			// again to restore its defaults.
			if (!store)
			{
				this.major.Major = true;
			}

			if ((fileContents & FileContents.General) != 0)
			{
				persistor.Serialize("Interlaced", ref this.interlaced, false);
			}

			if ((fileContents & FileContents.ColorsAndStyles) != 0)
			{
				this.interlacedColor.Serialize("InterlacedColor", persistor);
			}
		}

		/// <summary>
		/// With no ambient attached, as after the public constructor, property changes trigger no
		/// repaint.
		/// </summary>
		private void Repaint(RepaintFlags repf)
		{
			if (this.ambient != null)
			{
				this.ambient.Repaint(repf);
			}
		}

		///<exclude/>
		public override string ToString()
		{
			return "Gridlines and Tickmarks";
		}

		/// <summary>
		///   Represents the major gridlines and tickmarks.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[EldevexDescription("Grids.Major")]
		[NotifyParentProperty(true)]
		public GridLine Major
		{
			get
			{
				return this.major;
			}
		}

		/// <summary>
		///   Represents the minor gridlines and tickmarks.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[EldevexDescription("Grids.Minor")]
		[NotifyParentProperty(true)]
		public GridLine Minor
		{
			get
			{
				// Creating the minor line lazily keeps it null until used, which is what
				// ShouldSerializeMinor checks.
				if (this.minor == null)
				{
					this.minor = new GridLine(this.ambient);
				}
				return this.minor;
			}
		}

		/// <summary>
		///   True to draw the interlaced pattern on the Axis; otherwise, false.
		/// </summary>
		[DefaultValue(false)]
		[EldevexDescription("Axis.Interlaced")]
		[NotifyParentProperty(true)]
		public bool Interlaced
		{
			get
			{
				return this.interlaced;
			}
			set
			{
				this.interlaced = value;
				// Toggling the pattern repaints the content area as well as the data, while a
				// color change repaints only the data.
				this.Repaint(RepaintFlags.ContentArea | RepaintFlags.Data);
			}
		}

		/// <summary>
		///   The background color of the interlaced pattern.
		/// </summary>
		[EldevexDescription("Axis.InterlacedColor")]
		[NotifyParentProperty(true)]
		public Color InterlacedColor
		{
			get
			{
				// An unset color resolves through the ambient to its horizontal interlaced color.
				return this.interlacedColor.Get(this.ambient);
			}
			set
			{
				this.interlacedColor.Set(value);
				this.Repaint(RepaintFlags.Data);
			}
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeMinor()
		{
			return !(this.minor == null);
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeInterlacedColor()
		{
			return !this.interlacedColor.IsFromAmbient;
		}
	}
}
