namespace Elsalix.PowerView.Presentation.ModelCommands.SitesCommand
{
	using Elsalix.PowerView.Presentation.Commands;

	/// <summary>
	/// The site add command.
	/// </summary>
	public class SiteAddCommand : ACommand
	{
		/// <summary>
		/// The _model.
		/// </summary>
		private readonly PresentationModel _model;

		/// <summary>
		/// Gets the site.
		/// </summary>
		public PQ.PQSite Site => _site;

		/// <summary>
		/// The _site.
		/// </summary>
		private PQ.PQSite _site;

		/// <summary>
		/// Initializes a new instance of the <see cref="SiteAddCommand"/> class.
		/// </summary>
		/// <param name="model">
		/// The model.
		/// </param>
		public SiteAddCommand(PresentationModel model)
		{
			this._model = model;
		}

		/// <summary>
		/// Gets the name.
		/// </summary>
		public override string Name => Localization.GetString("CommandAddSite");

		/// <summary>
		/// The execute.
		/// </summary>
		/// <returns>
		/// The <see cref="bool"/>.
		/// </returns>
		public override bool Execute()
		{
			// The created site is kept so Undo and Redo act on this same object and do not create
			// a new one.
			this._site = this._model.PQDataManager.AddSite();
			return true;
		}

		/// <summary>
		/// The undo.
		/// </summary>
		public override void Undo()
		{
			this._model.PQDataManager.RemoveSite(this._site);
		}

		/// <summary>
		/// The redo.
		/// </summary>
		public override void Redo()
		{
			// Adds the same site object back, so references taken from Site stay valid across undo
			// and redo.
			this._model.PQDataManager.AddSite(this._site);
		}

		/// <summary>
		/// Gets a value indicating whether can undo.
		/// </summary>
		public override bool CanUndo
		{
			get
			{
				return true;
			}
		}
	}
}
