namespace Elsalix.PowerView.Presentation.ModelCommands.SitesCommand
{
	using System.Collections.Generic;

	using Elsalix.PowerView.Presentation.TreeModel;

	/// <summary>
	/// The site delete command.
	/// </summary>
	public class SitesDeleteCommand : SitesTransferCommand
	{
		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SitesDeleteCommand"/> class.
		/// </summary>
		/// <param name="destinationModel">
		/// The destination model.
		/// </param>
		/// <param name="sourceNodes">
		/// The source nodes.
		/// </param>
		public SitesDeleteCommand(PresentationModel destinationModel, IList<DataNode> sourceNodes)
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
			// Destination was passed as null, so only the source location and the model's data and
			// manager are filled in.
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
				// Restores each site through the reversed move, adding its records back into the
				// original manager.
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
		protected void Delete(IEnumerable<SitePositionInfo> list)
		{
			foreach (var sitePos in list)
			{
				this.DeleteSingleSite(sitePos);
			}
		}

		#endregion
	}
}
