/*
 * Event arguments that carry a data node and a sequence of phase numbers. Both are stored as given
 * and can be replaced later through their setters.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation.TreeModel
{
    public class DataNodeWithPhasesEventArgs : EventArgs
    {
        public IEnumerable<int> Phases { get; set; }
        public DataNode DataNode { get; set; }
        
        public DataNodeWithPhasesEventArgs(DataNode dataNode, IEnumerable<int> phases)
        {
            DataNode = dataNode;
            Phases = phases;
        }
    }
}
