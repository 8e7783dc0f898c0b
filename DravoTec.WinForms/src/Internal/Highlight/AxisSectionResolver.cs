using DravoTec.WinForms;
using System;

namespace DravoTec.WinForms.Internal.Highlight
{
	/// <summary>
	/// Highlight resolver for axis sections.
	/// </summary>
	public class AxisSectionResolver : AxisValueResolver
	{
		double from;
		double to;
		AxisSection section;

		/// <summary>
		/// Tests if an object is equal to this resolver.
		/// </summary>
		/// <param name="obj">Resolver to test.</param>
		/// <returns>True if they are the same, false otherwise.</returns>
		public override bool Equals(object obj)
		{
			AxisSectionResolver resolver = obj as AxisSectionResolver;
			return resolver != null && resolver.section == section;
		}

		/// <summary>
		/// Gets a hash code for this object, so that it can be used as a hash key.
		/// </summary>
		/// <returns>A hash code for this object.</returns>
		public override int GetHashCode()
		{
			// The hash comes from the section, matching Equals, which compares sections only.
			return section.GetHashCode();
		}

		/// <summary>
		/// Creates the resolver.
		/// </summary>
		/// <param name="chart">Chart.</param>
		/// <param name="axis">Axis.</param>
		/// <param name="section">Section.</param>
		public AxisSectionResolver(Chart chart, Axis axis, AxisSection section) : base(chart, axis, 0, HighlightCondition.GreaterThan, false)
		{
			from = section.From;
			to = section.To;
			this.section = section;
		}

		/// <summary>
		/// Checks whether a data value lies inside the section range.
		/// </summary>
		/// <param name="value">Double value.</param>
		/// <returns>HighlightState value.</returns>
		protected override HighlightState CheckDataValue(double value)
		{
			// The range is inclusive at both ends: with from 10 and to 20, both 10 and 20 are
			// inside and 9.9 is not.
			bool inside = value < from ? false : (value <= to);
			// Holding Shift inverts the selection, highlighting values outside the section
			// instead.
			if (shiftHeld)
				inside = !inside;
			return inside ? HighlightState.Highlighted : HighlightState.Dimmed;
		}

		/// <summary>
		/// Gets the highlight state of the item. See <see cref="IHighlightResolver.GetState(HighlightType,object)"/>.
		/// </summary>
		/// <param name="itemType">Type of the object.</param>
		/// <param name="item">Item object.</param>
		/// <returns>State of the item to draw.</returns>
		public override HighlightState GetState(HighlightType itemType, object item)
		{
			switch (itemType)
			{
				case HighlightType.AxisSection:
				case HighlightType.AxisSectionText:
					AxisSectionTest test = (AxisSectionTest) item;
					return test.Section == section ? HighlightState.Highlighted : HighlightState.Dimmed;

				case HighlightType.Axis:
					// All axes are dimmed while a section is highlighted.
					return HighlightState.Dimmed;
			}
			return base.GetState(itemType, item);
		}
	}
}
