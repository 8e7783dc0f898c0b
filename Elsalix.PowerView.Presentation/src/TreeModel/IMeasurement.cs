/*
 * Adds a sample count, record and site names, an untyped Data list and cache invalidation to three
 * PQ interfaces.
 */
using System.Collections;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.TreeModel
{
	public interface IMeasurement : IPQMeasurementInfo, ISupportQuantityUnit, ISupportQuantityInfo
	{
		int NumberOfSamples { get; }
		void InvalidateCache();
	    string RecordName { get; }
	    string SiteName { get; }
        IList Data { get; }
	}

   	/// <summary>
   	/// Covariant typed form that also exposes the values as a T array.
   	/// </summary>
   	public interface IMeasurement<out T> : IMeasurement
	{
		T[] AsSafeArray { get; }
	}
}
