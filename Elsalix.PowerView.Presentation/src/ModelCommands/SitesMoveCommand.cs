using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation.ModelCommands
{
    /// <summary>
    /// Command that is responsible for moving included sites
    /// </summary>
    public class SitesMoveCommand : SitesTransferCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SitesMoveCommand"/> class.
        /// </summary>
        /// <param name="destinationModel">The destination model.</param>
        /// <param name="destinationNode">The destination node.</param>
        /// <param name="sourceNodes">The source nodes.</param>
        public SitesMoveCommand(PresentationModel destinationModel, DataNode destinationNode, IList<DataNode> sourceNodes) :
            base(destinationModel, destinationNode, sourceNodes)
        {
        }



        /// <summary>
        /// Name of the operation the command encapsulated.
        /// </summary>
        public override string Name
        {
            get
            {
                // The same name is used whatever the number of sites moved.
                return Localization.GetString("CommandMoveSite");
            }
        }



        /// <summary>
        /// Executes this instance.
        /// </summary>
        /// <returns></returns>
        public override bool Execute()
        {
            foreach (var info in _nodeInformation)
            {
                MoveSingleSite(info);
            }
            return true;
        }

        /// <summary>
        /// Undoes this instance.
        /// </summary>
        public override void Undo()
        {
            foreach (var info in _nodeInformation)
            {
                // Reversing swaps source and destination so each site returns to its recorded
                // original location.
                MoveSingleSite(info.Reversed());
            }
        }

        /// <summary>
        /// Redoes this instance.
        /// </summary>
        public override void Redo()
        {
            Execute();
        }
    }
}
