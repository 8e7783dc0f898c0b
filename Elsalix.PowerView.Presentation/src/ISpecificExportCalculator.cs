using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// Interface for Specific export calculator.
    /// </summary>
    internal interface ISpecificExportCalculator
    {
        /// <summary>
        /// Calculates and returns data needed in this kind of export.
        /// </summary>
        /// <returns>Specific data.</returns>
        List<ValueMeasurement> CalculateSpecificData();
    }
}
