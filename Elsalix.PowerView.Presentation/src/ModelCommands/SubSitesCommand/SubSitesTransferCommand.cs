namespace Elsalix.PowerView.Presentation.ModelCommands.SubSitesCommand
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;

	using Elsalix.PowerView.Common;
	using Elsalix.PowerView.Presentation.Commands;
	using Elsalix.PowerView.Presentation.ModelCommands.NodeCommand;
	using Elsalix.PowerView.Presentation.TreeModel;

	/// <summary>
	/// The sub sites transfer command.
	/// </summary>
	public abstract class SubSitesTransferCommand : ACommand
	{
		#region Fields

		/// <summary>
		/// The node information.
		/// </summary>
		protected ReadOnlyCollection<SubSitePositionInfo> NodeInformation;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SubSitesTransferCommand"/> class.
		/// </summary>
		/// <param name="destinationModel">
		/// The destination model.
		/// </param>
		/// <param name="destinationNode">
		/// The destination node.
		/// </param>
		/// <param name="sourceNodes">
		/// The source nodes.
		/// </param>
		/// <exception cref="ArgumentException">
		/// </exception>
		public SubSitesTransferCommand(PresentationModel destinationModel, DataNode destinationNode, IList<DataNode> sourceNodes)
		{
			if (destinationModel == null)
			{
				throw new ArgumentException();
			}

			DataNode parentReffered = null;
			int? relativePos = null;
			if (destinationNode != null)
			{
				// Dropping onto a node inserts before it in its parent; dropping on the root
				// appends at the end, for example index 4 under a root with four children.
				if (destinationNode != destinationModel.Root)
				{
					parentReffered = destinationNode.Parent;
					relativePos = parentReffered.DataNodes.IndexOf(destinationNode);
				}
				else
				{
					parentReffered = destinationNode;
					relativePos = parentReffered.DataNodes.Count;
				}
			}

			IList<SubSitePositionInfo> list = new List<SubSitePositionInfo>();
			// Source data and manager come from the first node only, so all source nodes are
			// assumed to belong to the same model.
			var sourceData = (sourceNodes[0].Model as PresentationModel).PQData;
			var sourcePqDataManager = (sourceNodes[0].Model as PresentationModel).PQDataManager;

			foreach (var sourceNode in sourceNodes)
			{
				var spi = new SubSitePositionInfo(sourceNode.ActualData as PQ.PQSubSite);
				spi.Source.ParentNode = sourceNode.Parent;
				// Source position is the index under the parent when the command is built; later
				// tree changes do not update it.
				spi.Source.Position = sourceNode.Parent.DataNodes.IndexOf(sourceNode);
				spi.Source.PQData = sourceData;
				spi.Source.PQDataManager = sourcePqDataManager;
				spi.Destination.ParentNode = parentReffered;
				spi.Destination.Position = relativePos;
				spi.Destination.PQData = destinationModel.PQData;
				spi.Destination.PQDataManager = destinationModel.PQDataManager;
				list.Add(spi);
			}

			this.NodeInformation = new ReadOnlyCollection<SubSitePositionInfo>(list);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets a value indicating whether can undo.
		/// </summary>
		public override bool CanUndo
		{
			get
			{
				// Not undoable when nothing was captured or when every item's destination equals
				// its source.
				if (this.NodeInformation == null || this.NodeInformation.Count == 0)
				{
					return false;
				}

				foreach (var info in this.NodeInformation)
				{
					if (!info.Destination.Equals(info.Source))
					{
						return true;
					}
				}

				return false;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// The create copies.
		/// </summary>
		protected void CreateCopies()
		{
			Log.DebugWriteLine(this, "Creating deep copy ", "start");

			IList<SubSitePositionInfo> copyInfo = new List<SubSitePositionInfo>();
			foreach (var info in this.NodeInformation)
			{
				copyInfo.Add(info.DeepCopy());
			}

			this.NodeInformation = new ReadOnlyCollection<SubSitePositionInfo>(copyInfo);
			Log.DebugWriteLine(this, "Creating deep copy ", "done");
		}

		/// <summary>
		/// The delete single site.
		/// </summary>
		/// <param name="info">
		/// The info.
		/// </param>
		protected void DeleteSingleSite(SubSitePositionInfo info)
		{
			// Records are removed before their sub-site.
			info.Source.PQDataManager.RemoveRecords(info.Records);
			info.Source.PQDataManager.RemoveSubSite(info.Site);
		}

		/// <summary>
		/// The move single site.
		/// </summary>
		/// <param name="info">
		/// The info.
		/// </param>
		protected void MoveSingleSite(SubSitePositionInfo info)
		{
			// Within the same PQData only the records are added again and nothing is removed
			// first; across different PQData the item is removed from the source before it is
			// added.
			if (info.Destination.PQData != info.Source.PQData)
			{
				this.DeleteSingleSite(info);
			}
			
			info.Destination.PQDataManager.AddRecordsRange(info.Records);
		}

		#endregion
	}
}
