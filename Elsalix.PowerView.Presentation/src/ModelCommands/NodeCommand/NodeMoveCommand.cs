namespace Elsalix.PowerView.Presentation.ModelCommands.NodeCommand
{
	using System;
	using System.Collections.Generic;

	using Elsalix.PowerView.Presentation.Commands;
	using static Elsalix.PowerView.Presentation.TreeModel.NodeTypeExtensions;
	using Elsalix.PowerView.Presentation.ModelCommands.SitesCommand;
	using Elsalix.PowerView.Presentation.ModelCommands.SubSitesCommand;

	/// <summary>
	/// The node move command.
	/// </summary>
	public class NodeMoveCommand : WrapperCommand
	{
		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="NodeMoveCommand"/> class.
		/// </summary>
		/// <param name="destinationModel">
		/// The destination Model.
		/// </param>
		/// <param name="destinationNode">
		/// The destination Node.
		/// </param>
		/// <param name="nodesToDelete">
		/// The nodes To Delete.
		/// </param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// Thrown when no nodes are selected
		/// </exception>
		/// <exception cref="NotImplementedException">
		/// Thrown when the node type cannot be moved
		/// </exception>
		public NodeMoveCommand(
			PresentationModel destinationModel, TreeModel.DataNode destinationNode, IList<TreeModel.DataNode> nodesToDelete)
		{
			// Unlike delete, an unsupported node type throws instead of falling back to the empty
			// command.
			if (nodesToDelete.Count == 0)
			{
				throw new ArgumentOutOfRangeException("No nodes selected");
			}

			// The first node alone decides the command, so mixed selections are treated as all
			// being of its type.
			TreeModel.DataNode refNode = nodesToDelete[0];
			if (refNode.DataNodeType.IsNodeTypeRecord())
			{
				this.Instance = new RecordsMoveCommand(destinationModel, destinationNode, nodesToDelete);
			}
			else if (refNode.DataNodeType.IsNodeTypeSite())
			{
				this.Instance = new SitesMoveCommand(destinationModel, destinationNode, nodesToDelete);
			}
			else if (refNode.DataNodeType.IsNodeTypeSubSite())
			{
				this.Instance = new SubSitesMoveCommand(destinationModel, destinationNode, nodesToDelete);
			}
			else
			{
				// Reached for any node that is not a record, site or sub-site, such as a snapshot
				// or channel.
				throw new NotImplementedException();
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the instance.
		/// </summary>
		protected override Presentation.Commands.ICommand Instance { get; }

		#endregion
	}
}
