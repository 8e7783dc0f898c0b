namespace Elsalix.PowerView.Presentation.ModelCommands.SubSitesCommand
{
	using System.Collections.Generic;

	using Elsalix.PowerView.Presentation.ModelCommands.SitesCommand;
	using Elsalix.PowerView.Presentation.TreeModel;

	/// <summary>
	/// The sub sites copy command.
	/// </summary>
	public class SubSitesCopyCommand : SubSitesTransferCommand
	{
		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SubSitesCopyCommand"/> class.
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
		public SubSitesCopyCommand(PresentationModel destinationModel, DataNode destinationNode, IList<DataNode> sourceNodes)
			: base(destinationModel, destinationNode, sourceNodes)
		{
			// Copies are made in the constructor, so each command instance keeps a single set of
			// copies and Redo adds those same objects again.
			this.CreateCopies();
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the name.
		/// </summary>
		public override string Name
		{
			get
			{
				// Counts entries; for example three sub-sites give the "N sites" text formatted
				// with 3.
				if (this.NodeInformation.Count == 1)
				{
					return Localization.GetString("CommandCopy1Site");
				}

				return string.Format(Localization.GetString("CommandCopyNSites"), this.NodeInformation.Count);
			}
		}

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
			foreach (var source in this.NodeInformation)
			{
				// Adds the copies to the destination; the source is only removed when it lives in
				// a different PQData, and copied records are new objects.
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
				// Reversing makes the destination the source, so the copies are removed from where
				// they were added.
				this.DeleteSingleSite(source.Reversed());
			}
		}

		#endregion
	}
}
