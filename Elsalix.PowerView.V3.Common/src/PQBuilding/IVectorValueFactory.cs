namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    using System.Collections.Generic;
    using Elsalix.PowerView.PQ;

    /// <summary>
    /// This interface is designed for building vector objects for different PQ quantities.
    /// </summary>
    public interface IVectorValueFactory
    {
        /// <summary>
        /// Methods is designed for creating vector objects from given xml source. 
        /// </summary>
        void MapVectors();

        /// <summary>
        /// Filters vector rms objects.
        /// </summary>
        /// <returns>Returns collection of filtered vector objects.</returns>
        IEnumerable<VectorValue> GetFilteredVectors();
    }
}
