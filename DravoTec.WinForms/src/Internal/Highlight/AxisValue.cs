using DravoTec.WinForms;

namespace DravoTec.WinForms.Internal.Highlight
{
	/// <summary>
	/// Internal axis value helper.
	/// </summary>
	public sealed class AxisValue
	{
		/// <summary>
		/// The axis is replaced by AxisResolver.CanHighlight, so an instance may refer to a
		/// different axis after that call.
		/// </summary>
		Axis axis;
		double val;

		/// <summary>
		/// Creates the axis value.
		/// </summary>
		/// <param name="axis">Axis to which the value belongs.</param>
		/// <param name="value">Actual axis value, in axis units.</param>
		public AxisValue(Axis axis, double value)
		{
			this.axis = axis;
			this.val = value;
		}
		
		/// <summary>
		/// Creates the axis value.
		/// </summary>
		/// <param name="axis">Axis to which the value belongs.</param>
		public AxisValue(Axis axis)
		{
			this.axis = axis;
		}

		/// <summary>
		/// Gets or sets the axis to which the value belongs.
		/// </summary>
		public Axis Axis
		{
			get { return axis; }
			set { axis = value; }
		}

		/// <summary>
		/// Gets or sets the actual axis value, in axis units.
		/// </summary>
		public double Value
		{
			get { return val; }
			set { val = value; }
		}
	}
}
