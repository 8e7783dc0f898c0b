namespace DravoTec.WinForms.Internal.Highlight
{
	/// <summary>
	/// Series/point information, used internally for highlighting.
	/// </summary>
	public sealed class SeriesPointInfo
	{
		/// <summary>
		/// -2 in series or point acts as a wildcard for series and point resolvers; negative values
		/// leave attribute resolvers in their normal state.
		/// </summary>
		int series, point;
		bool inBetween;
        bool connectedMarkers;
        /// <summary>
        /// When set, the resolver compares against its realPoint instead of its point index.
        /// </summary>
        bool forcePoint;

		/// <summary>
		/// Gets or sets the series value.
		/// </summary>
		public int Series 
		{
			get { return series; }
			set { series = value; }
		}

		/// <summary>
		/// Gets or sets the point value.
		/// </summary>
		public int Point
		{
			get { return point; }
			set { point = value; }
		}

		/// <summary>
		/// Gets or sets the in-between flag.
		/// </summary>
		public bool InBetween
		{
			get { return inBetween; }
			set { inBetween = value; }
		}
        
        /// <summary>
		/// Gets or sets whether the point represents a connected markers portion.
		/// </summary>
        public bool ConnectedMarkers
        {
            get { return connectedMarkers; }
            set { connectedMarkers = value; }
        }

        /// <summary>
        /// Gets or sets whether the point is matched against the actual point of the resolver.
        /// </summary>
        public bool ForcePoint
        {
            get { return forcePoint; }
            set { forcePoint = value; }
        }
    }
}
