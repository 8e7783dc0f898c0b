using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.ModelCommands
{
    /// <summary>
    /// Command that is responsible for adding a new site to model
    /// </summary>
    public class SiteAddCommand : ACommand
    {
        private readonly PresentationModel _model;
        /// <summary>
        /// Set by Execute; it stays null until the command first runs.
        /// </summary>
        private PQSite _site;

        /// <summary>
        /// The site that is actually added to model
        /// </summary>
        public PQSite Site
        {
            get { return _site; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SiteAddCommand"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        public SiteAddCommand(PresentationModel model)
        {
            _model = model;
        }

        /// <summary>
        /// Name of the operation the command encapsulated.
        /// </summary>
        public override string Name
        {
            get 
            { 
                return Localization.GetString("CommandAddSite"); 
            }
        }


        /// <summary>
        /// Executes this instance.
        /// </summary>
        /// <returns></returns>
        public override bool Execute()
        {
            // The new site is kept so Undo removes it and Redo adds back that same instance
            // instead of creating a new one.
            _site = _model.PQDataManager.AddSite();
            return true;
        }


        /// <summary>
        /// Undoes this instance.
        /// </summary>
        public override void Undo()
        {
            _model.PQDataManager.RemoveSite(_site);
        }

        /// <summary>
        /// Redoes this instance.
        /// </summary>
        public override void Redo()
        {
            // Adds back the site kept by Execute, keeping its identity for any later commands that
            // refer to it.
            _model.PQDataManager.AddSite(_site);
        }

        /// <summary>
        /// States whether this command can be undone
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
