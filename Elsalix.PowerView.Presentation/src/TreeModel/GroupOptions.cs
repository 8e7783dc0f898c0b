using System;

namespace Elsalix.PowerView.Presentation.TreeModel
{
    /// <summary>
    /// Options for grouping a record's channels (TreeModel.Group, NodeGrouping): which system groups
    /// are hidden after grouping.
    /// </summary>
    [Flags]
    public enum GroupOptions
    {
        None = 0,
        GroupOtherNode = 1,
        /// <summary>Hides the battery information group.</summary>
        BatteryDependantNodes = 2,
        /// <summary>Hides the group of other (system) nodes.</summary>
        OtherNodesAreGrouped = 4,
        /// <summary>System and custom channels are both shown: nothing is hidden.</summary>
        GroupSystemAndCustomChannels = None,
        /// <summary>Only custom channels are shown: the system groups are hidden.</summary>
        GroupOnlyCustomChannels = BatteryDependantNodes | OtherNodesAreGrouped
    }
}
