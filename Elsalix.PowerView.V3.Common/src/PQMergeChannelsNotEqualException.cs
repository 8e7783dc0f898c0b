/*
 * An InvalidOperationException subtype with no members, so callers can catch this case by type.
 */
using System;

namespace Elsalix.PowerView.V3.Common
{
    public class PQMergeChannelsNotEqualException : InvalidOperationException
    {
    }
}
