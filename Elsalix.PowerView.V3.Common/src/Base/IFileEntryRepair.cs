/*
 * Internal contract that returns a repaired list of FileEntry items.
 */
using Elsalix.PowerView.V3.Common.Structures;
using System.Collections.Generic;

namespace Elsalix.PowerView.V3.Common.Base
{
    interface IFileEntryRepair
    {
        IList<FileEntry> Repair();
    }
}
