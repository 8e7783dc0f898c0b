/*
 * Describes a record through an editable name and custom description, read-only details and
 * grouped info items.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation
{
    public interface IRecordInfo
    {
        String Name { get; set; }
        String Details { get; }
        String CustomDescription { get; set; }
        IEnumerable<IInfoGroup> InfoGroups { get; }
    }
}
