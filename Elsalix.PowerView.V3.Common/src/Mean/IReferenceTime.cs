/*
 * Supplies one reference DateTime.
 */
using System;

namespace Elsalix.PowerView.V3.Common.Mean
{
    public interface IReferenceTime
    {
        DateTime Get();
    }
}
