namespace DravoTec.WinForms.Internal.Highlight
{
	/// <summary>
	/// Highlight resolver for axis.
	/// </summary>
	public class AxisResolver : IHighlightResolver
	{
		private Axis axis;

		/// <summary>
		/// Creates the resolver.
		/// </summary>
		/// <param name="axis">Axis to highlight.</param>
		public AxisResolver(Axis axis)
		{
			this.axis = axis;
		}

		/// <summary>
		/// Tests if an object is equal to this resolver.
		/// </summary>
		/// <param name="obj">Resolver to test.</param>
		/// <returns>True if they are the same, false otherwise.</returns>
		public override bool Equals(object obj)
		{
			AxisResolver ar = obj as AxisResolver;
			if (ar == null)
				return false;
			return axis == ar.axis;
		}

		/// <summary>
		/// Gets a hash code for this object, so that it can be used as a hash key.
		/// </summary>
		/// <returns>A hash code for this object.</returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		HighlightState IHighlightResolver.GetState(HighlightType itemType, object item)
		{
			switch (itemType)
			{
				case HighlightType.Axis:
					AxisValue val = (AxisValue)item;
					if (val.Axis == axis)
						return HighlightState.Highlighted;
					// Axes in the other direction (X versus Y) are left unchanged; only parallel
					// axes are dimmed.
					if (val.Axis.IsY() != axis.IsY())
						return HighlightState.Normal;
					return HighlightState.Dimmed;
			}
            return HighlightState.Normal;
		}

		Highlightable IHighlightResolver.CanHighlight(HighlightType itemType, object item)
		{
			if (itemType == HighlightType.Axis)
			{
				AxisValue axisValue = (AxisValue)item;
				// Writes the resolver's axis back into the caller's value, so the caller learns
				// which axis will be highlighted.
				axisValue.Axis = this.axis;
				return Highlightable.Yes;
			}
			else
				return Highlightable.No;
		}

        bool IHighlightResolver.OnKey(bool shift, System.Windows.Forms.KeyEventArgs keyEvent)
        {
            return false;
        }

        HighlightingEventArgs IHighlightResolver.GetHighlightingEventArgs()
        {
            return new HighlightingEventArgs(axis);
        }
    }
}
