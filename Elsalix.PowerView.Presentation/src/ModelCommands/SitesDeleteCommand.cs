using System.Collections.Generic;
using Elsalix.PowerView.Common;
using System.Collections.ObjectModel;

namespace Elsalix.PowerView.Presentation.ModelCommands
{
    /// <summary>
    /// Command that is responsible for deleting included nodes
    /// </summary>
    public class SitesDeleteCommand : SitesTransferCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SitesDeleteCommand"/> class.
        /// </summary>
        /// <param name="destinationModel">The destination model.</param>
        /// <param name="sourceNodes">The source nodes.</param>
        public SitesDeleteCommand(PresentationModel destinationModel, IList<DataNode> sourceNodes)
            : base(destinationModel, null, sourceNodes)
        {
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
                    return Localization.GetString("CommandDelete1Site");
                }

                return string.Format(Localization.GetString("CommandDeleteNSites"), _nodeInformation.Count);
            }
        }


        /// <summary>
        /// Executes this instance.
        /// </summary>
        /// <returns></returns>
        public override bool Execute()
        {
            // Delete has no destination; the base class leaves it null, so only the source
            // location is used.
            Delete(_nodeInformation);
            return true;
        }

        protected void Delete(ReadOnlyCollection<SitePositionInfo> list)
        {
            foreach (var info in list)
            {
                // info contains information for removing a site;
                DeleteSingleSite(info);
            }
        }


        /// <summary>
        /// Undoes this instance.
        /// </summary>
        public override void Undo()
        {
            foreach (var info in _nodeInformation)
            {
                // info contains information for removing a site;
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
