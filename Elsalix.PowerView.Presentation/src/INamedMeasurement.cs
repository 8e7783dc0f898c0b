/*
 * Pairs a measurement's untyped data list with its name.
 */
using System.Collections;

namespace Elsalix.PowerView.Presentation
{
    public interface INamedMeasurement
    {
        IList Data { get; }
        string Name { get; }
    }
}
