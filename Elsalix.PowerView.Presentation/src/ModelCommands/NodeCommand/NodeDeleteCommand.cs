namespace Elsalix.PowerView.Presentation.ModelCommands.NodeCommand
{
	using System;
	using System.Collections.Generic;

	using Elsalix.PowerView.Presentation.Commands;
	using Elsalix.PowerView.Presentation.ModelCommands.SitesCommand;
	using Elsalix.PowerView.Presentation.ModelCommands.SubSitesCommand;
	using Elsalix.PowerView.Presentation.NodeGrouping;
	using Elsalix.PowerView.Presentation.TreeModel;

	/// <summary>
	/// The node delete command.
	/// </summary>
	public class NodeDeleteCommand : WrapperCommand
	{
		#region Fields

		/// <summary>
		/// The _instance.
		/// </summary>
		private readonly ICommand _instance = EmptyCommand.Instance;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="NodeDeleteCommand"/> class.
		/// </summary>
		/// <param name="nodeToDelete">
		/// The node To Delete.
		/// </param>
		public NodeDeleteCommand(DataNode nodeToDelete)
			: this(new List<DataNode>(EnumerableHelper.FromSingleItem(nodeToDelete)))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NodeDeleteCommand"/> class.
		/// </summary>
		/// <param name="nodesToDelete">
		/// The nodes To Delete.
		/// </param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// Thrown when no nodes are selected
		/// </exception>
		public NodeDeleteCommand(IList<DataNode> nodesToDelete)
		{
			// Only the first node is inspected to choose the command, so every node in the list is
			// assumed to share its type; an empty list is rejected up front.
			if (nodesToDelete.Count == 0)
			{
				throw new ArgumentOutOfRangeException("No nodes selected");
			}

			DataNode refNode = nodesToDelete[0];
			// For these types the instance stays the empty command, so IsValid reports false and
			// running it does nothing.
			if (refNode.DataNodeType == DataNodeType.None || refNode.DataNodeType == DataNodeType.ViewSnapshotUnsaved)
			{
				return;
			}

			if (refNode.DataNodeType.IsNodeTypeRecord())
			{
				this._instance = new RecordsDeleteCommand(refNode.Model as PresentationModel, nodesToDelete);
			}
			else if (refNode.DataNodeType.IsNodeTypeSite())
			{
				this._instance = new SitesDeleteCommand(refNode.Model as PresentationModel, nodesToDelete);
			}
			else if (refNode.DataNodeType == DataNodeType.ViewSnapshot || refNode is ViewSnapshotsGroup)
			{
				this._instance = new ViewSnapshotDeleteCommand(refNode.Model as PresentationModel, nodesToDelete);
			}
			else if (refNode.GetParentRecordNode() != null)
			{
				this._instance = new ChannelsDeleteCommand(refNode.Model as PresentationModel, nodesToDelete);
			}
			else if (refNode.DataNodeType.IsNodeTypeSubSite())
			{
				this._instance = new SubSitesDeleteCommand(refNode.Model as PresentationModel, nodesToDelete);
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets a value indicating whether IsValid.
		/// </summary>
		public bool IsValid
		{
			get
			{
				// False when no branch matched, including unsaved snapshots and types that no
				// branch handles.
				return this._instance != EmptyCommand.Instance;
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the instance.
		/// </summary>
		protected override ICommand Instance
		{
			get
			{
				return this._instance;
			}
		}

		#endregion
	}
}
