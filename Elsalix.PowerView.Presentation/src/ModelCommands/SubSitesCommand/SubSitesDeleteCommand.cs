namespace Elsalix.PowerView.Presentation.ModelCommands.SubSitesCommand
{
	using System.Collections.Generic;

	using Elsalix.PowerView.Presentation.ModelCommands.SitesCommand;
	using Elsalix.PowerView.Presentation.TreeModel;

	/// <summary>
	/// The sub sites delete command.
	/// </summary>
	public class SubSitesDeleteCommand : SubSitesTransferCommand
	{
		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SubSitesDeleteCommand"/> class.
		/// </summary>
		/// <param name="destinationModel">
		/// The destination model.
		/// </param>
		/// <param name="sourceNodes">
		/// The source nodes.
		/// </param>
		public SubSitesDeleteCommand(PresentationModel destinationModel, IList<DataNode> sourceNodes)
			: base(destinationModel, null, sourceNodes)
		{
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
				if (this.NodeInformation.Count == 1)
				{
					return Localization.GetString("CommandDelete1Site");
				}

				return string.Format(Localization.GetString("CommandDeleteNSites"), this.NodeInformation.Count);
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
			// Destination node is null here, so the destination location has no parent or
			// position, only the model's data and manager.
			this.Delete(this.NodeInformation);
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
				// Reversal turns the delete into an add back through the source's data manager.
				this.MoveSingleSite(source.Reversed());
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// The delete.
		/// </summary>
		/// <param name="list">
		/// The list.
		/// </param>
		protected void Delete(IEnumerable<SubSitePositionInfo> list)
		{
			foreach (var sitePos in list)
			{
				this.DeleteSingleSite(sitePos);
			}
		}

		#endregion
	}
}
