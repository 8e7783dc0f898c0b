/*
 * Wraps every interval of a source set so that its values, read as cosines, are shown as angles in
 * degrees.
 */
namespace Elsalix.PowerView.Presentation.TreeModel
{
    public class DisplacementFactorInDegreesMultipleIntervals : ProjectionMultipleIntervals
    {
        public DisplacementFactorInDegreesMultipleIntervals(MultipleIntervals source) : base(source,
            measurement => new DisplacementFactorInDegreesValueMeasurement(measurement))
        {
        }
    }
}
