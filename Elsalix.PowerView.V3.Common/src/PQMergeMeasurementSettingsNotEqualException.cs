/*
 * An InvalidOperationException subtype with no members, letting callers catch this case
 * separately.
 */
using System;

namespace Elsalix.PowerView.V3.Common
{
    public class PQMergeMeasurementSettingsNotEqualException : InvalidOperationException
    {
    }
}
