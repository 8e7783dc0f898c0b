using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation.ModelCommands
{
    /// <summary>
    /// Command that is responsible for copying included nodes
    /// </summary>
    public class SitesCopyCommand : SitesTransferCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SitesCopyCommand"/> class.
        /// </summary>
        /// <param name="destinationModel">The destination model.</param>
        /// <param name="destinationNode">The destination node.</param>
        /// <param name="sourceNodes">The source nodes.</param>
        public SitesCopyCommand(PresentationModel destinationModel, DataNode destinationNode, IList<DataNode> sourceNodes) :
            base(destinationModel, destinationNode, sourceNodes)
        {
            // Copies are made at construction so Execute and Redo add the same copies and Undo can
            // remove exactly those.
            CreateCopies();
        }



        /// <summary>
        /// Name of the operation the command encapsulated.
        /// </summary>
        public override string Name
        {
            get
            {
                if (_nodeInformation.Count == 1)
                {
                    return Localization.GetString("CommandCopy1Site");
                }

                return string.Format(Localization.GetString("CommandCopyNSites"), _nodeInformation.Count);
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
                // Adding a copy is done as a move of the copied site into the destination.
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
                // info contains information for adding the site;
                DeleteSingleSite(info.Reversed());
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
