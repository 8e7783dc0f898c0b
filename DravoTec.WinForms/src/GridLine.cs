using System.ComponentModel;
using System.Drawing.Drawing2D;

using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	/// <summary>
	///   The GridLine class controls the appearance of a gridline on an Axis.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class GridLine : Line, IPersistable
	{
		private bool major;

		private bool visible;

		private TickMark tickMark;

		/// <summary>
		///   Initializes a new instance of the GridLine class.
		/// </summary>
		public GridLine() : this(null) {}

		internal GridLine(IAmbient ambient)
			: base(ambient, ElementColor.DataGridColor)
		{
			// This must match the DefaultValue attribute on TickMark and the default passed when
			// serializing.
			this.tickMark = TickMark.Outside;
		}

		void IPersistable.Serialize(bool store, IPersistBase persistor)
		{
			FileContents fileContents = (FileContents) persistor.FileContents;

			if ((fileContents & FileContents.ColorsAndStyles) != 0)
			{
				this.Serialize(persistor);
			}

			if ((fileContents & FileContents.General) != 0)
			{
				// The default depends on Major, so Major has to be set before loading for the
				// comparison to hold.
				persistor.Serialize("Visible", ref this.visible, this.DefaultVisible);
				this.tickMark = (TickMark) persistor.Serialize("TickMark",
					this.tickMark, TickMark.Outside);
			}
		}

		/// <summary>
		/// Major lines are visible by default and minor lines are hidden; ShouldSerializeVisible
		/// uses this too.
		/// </summary>
		private bool DefaultVisible
		{
			get
			{
				return this.major;
			}
		}

		internal bool Major
		{
			get
			{
				return this.major;
			}
			set
			{
				this.major = value;
			}
		}

		/// <summary>
		///   Returns the default dash style of gridlines depending on the Major
		///   property.
		/// </summary>
		protected override DashStyle DefaultStyle
		{
			get
			{
				// Major lines default to dotted and minor lines to solid.
				return this.major ? DashStyle.Dot : DashStyle.Solid;
			}
		}

		///<exclude/>
		public override string ToString()
		{
			return "Gridlines and Tickmarks attributes";
		}

		/// <summary>
		///   True to make this grid lines visible; otherwise, false.
		/// </summary>
		[NotifyParentProperty(true)]
		[EldevexDescription("GridLine.Visible")]
		public bool Visible
		{
			get
			{
				return this.visible;
			}
			set
			{
				this.visible = value;
				Repaint();
			}
		}

		/// <summary>
		///   Indicates the kind of tick mark to display on the Axis.
		/// </summary>
		[DefaultValue(TickMark.Outside)]
		[EldevexDescription("GridLine.TickMark")]
		[NotifyParentProperty(true)]
		public TickMark TickMark
		{
			get
			{
				return this.tickMark;
			}
			set
			{
				this.tickMark = value;
				Repaint();
			}
		}

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeVisible()
		{
			return !(this.visible == this.DefaultVisible);
		}
	}
}
