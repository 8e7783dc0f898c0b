using Elsalix.PowerView.PQ;
using System;

using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// Represents a <see cref="DataNode"/> event arguments.
    /// </summary>
    public class DataNodeEventArgs : EventArgs
    {
        /// <summary>
        /// dataNode passed as argument.
        /// </summary>
        public DataNode DataNode { get; set; }

        /// <summary>
        /// Initializes a new instance of <see cref="DataNodeEventArgs"/>.
        /// </summary>
        /// <param name="dataNode"></param>
        public DataNodeEventArgs(DataNode dataNode)
        {
            // Can be null; the constructor does not check it.
            this.DataNode = dataNode;
        }
    }
}
