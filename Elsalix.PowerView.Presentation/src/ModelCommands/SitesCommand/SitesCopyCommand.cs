namespace Elsalix.PowerView.Presentation.ModelCommands.SitesCommand
{
	using System.Collections.Generic;

	using Elsalix.PowerView.Presentation.TreeModel;

	/// <summary>
	/// The sites copy command.
	/// </summary>
	public class SitesCopyCommand : SitesTransferCommand
	{
		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SitesCopyCommand"/> class.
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
		public SitesCopyCommand(PresentationModel destinationModel, DataNode destinationNode, IList<DataNode> sourceNodes)
			: base(destinationModel, destinationNode, sourceNodes)
		{
			// Deep copies are made once here; redoing adds the same copied objects again.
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
				// Reversing makes the destination act as the source, so the copies leave the model
				// they were added to.
				this.DeleteSingleSite(source.Reversed());
			}
		}

		#endregion
	}
}
