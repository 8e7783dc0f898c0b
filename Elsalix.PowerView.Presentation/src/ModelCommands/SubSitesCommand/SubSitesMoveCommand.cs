namespace Elsalix.PowerView.Presentation.ModelCommands.SubSitesCommand
{
	using System.Collections.Generic;

	using Elsalix.PowerView.Presentation.ModelCommands.SitesCommand;
	using Elsalix.PowerView.Presentation.TreeModel;

	/// <summary>
	/// The sub sites move command.
	/// </summary>
	public class SubSitesMoveCommand : SubSitesTransferCommand
	{
		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SubSitesMoveCommand"/> class.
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
		public SubSitesMoveCommand(PresentationModel destinationModel, DataNode destinationNode, IList<DataNode> sourceNodes)
			: base(destinationModel, destinationNode, sourceNodes)
		{
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the name.
		/// </summary>
		public override string Name => Localization.GetString("CommandMoveSite");

		#endregion

		#region Public Methods and Operators

		/// <summary>
		/// The execute.
		/// </summary>
		/// <returns>
		/// The <see cref="bool"/>.
		/// </returns>
		public override bool Execute()
		{
			// Each sub-site is moved on its own in selection order.
			foreach (var source in this.NodeInformation)
			{
				this.MoveSingleSite(source);
			}

			return true;
		}

		/// <summary>
		/// The redo.
		/// </summary>
		public override void Redo()
		{
			this.Execute();
		}

		/// <summary>
		/// The undo.
		/// </summary>
		public override void Undo()
		{
			foreach (var source in this.NodeInformation)
			{
				// Reversing swaps the locations, so the same move logic sends each sub-site back
				// to where it started.
				this.MoveSingleSite(source.Reversed());
			}
		}

		#endregion
	}
}
