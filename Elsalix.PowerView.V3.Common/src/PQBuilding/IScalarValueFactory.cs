namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    using System.Collections.Generic;
    using Elsalix.PowerView.PQ;

    /// <summary>
    /// This interface is designed for creating scalar objects for different PQ quantities.
    /// </summary>
    public interface IScalarValueFactory
    {
        /// <summary>
        /// Methods is designed for creating scalar objects from given xml source. 
        /// </summary>
        void MapScalars();

        /// <summary>
        /// Filters scalar rms objects.
        /// </summary>
        /// <returns>Returns collection of scalar objects.</returns>
        IEnumerable<ScalarValue> GetFilteredScalars();
    }
}
