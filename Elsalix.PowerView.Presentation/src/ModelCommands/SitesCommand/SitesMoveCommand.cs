namespace Elsalix.PowerView.Presentation.ModelCommands.SitesCommand
{
	using System.Collections.Generic;

	using Elsalix.PowerView.Presentation.TreeModel;

	/// <summary>
	/// The sites move command.
	/// </summary>
	public class SitesMoveCommand : SitesTransferCommand
	{
		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SitesMoveCommand"/> class.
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
		public SitesMoveCommand(PresentationModel destinationModel, DataNode destinationNode, IList<DataNode> sourceNodes)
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
			// Same PQData keeps the records and adds them again; different PQData removes them
			// from the source first.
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
				// Undo is a reversed move, so it relies on the locations captured when the command
				// was built.
				this.MoveSingleSite(source.Reversed());
			}
		}

		#endregion
	}
}
