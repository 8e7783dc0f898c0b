using DravoTec.WinForms;

namespace DravoTec.WinForms.Internal.Highlight
{
	/// <summary>
	/// Internal test class for axis sections.
	/// </summary>
	public sealed class AxisSectionTest
	{
		/// <summary>
		/// Pairs a section with its axis so resolvers can receive both as a single item object.
		/// </summary>
		Axis axis;
		AxisSection section;

		/// <summary>
		/// Creates the class.
		/// </summary>
		/// <param name="axis">Axis.</param>
		/// <param name="section">Section.</param>
		public AxisSectionTest(Axis axis, AxisSection section)
		{
			this.axis = axis;
			this.section = section;
		}

		/// <summary>
		/// Gets the section represented by the class.
		/// </summary>
		public AxisSection Section
		{
			get { return section; }
		}

		/// <summary>
		/// Gets the axis represented by the class.
		/// </summary>
		public Axis Axis
		{
			get { return axis; }
		}
	}
}
