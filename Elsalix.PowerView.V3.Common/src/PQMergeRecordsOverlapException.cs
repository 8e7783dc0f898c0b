/*
 * An InvalidOperationException subtype without members, so catch blocks can single this case out.
 */
using System;

namespace Elsalix.PowerView.V3.Common
{
    public class PQMergeRecordsOverlapException : InvalidOperationException
    {
    }
}
