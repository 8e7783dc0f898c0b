using System.Windows.Forms;

namespace Elsalix.PowerView.Controls
{
    /// <summary>
    /// Carries a form name and its visibility after a toggle. Cancel and CloseReason are inherited,
    /// so handlers can treat a hide like a close request.
    /// </summary>
    public class FormToggleVisibilityEventArgs : FormClosingEventArgs
    {
        private readonly string _formName;
        private readonly bool _isNowVisible;

        /// <summary>
        /// name of the form
        /// </summary>
        public string FormName
        {
            get { return _formName; }
        }

        /// <summary>
        /// Gets value indicating whether form is visible after toggle.
        /// </summary>
        public bool Visible
        {
            get { return _isNowVisible; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="form">control on which we listen the visibility changed event</param>
        /// <param name="isVisible">visible state after toggle</param>
        /// <param name="args">form close event arguments</param>
        public FormToggleVisibilityEventArgs(Control form, bool isVisible, FormClosingEventArgs args) : this(form, isVisible, args.CloseReason, args.Cancel) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="form">control on which we listen the visibility changed event</param>
        /// <param name="isVisible">visible state after toggle</param>
        /// <param name="closeReason">reason for the form closing </param>
        /// <param name="cancel">cancellation flag</param>
        public FormToggleVisibilityEventArgs(Control form, bool isVisible, CloseReason closeReason, bool cancel) : this(form.Name, isVisible, closeReason, cancel) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="formName">name of the control on which we listen the visibility changed event</param>
        /// <param name="isVisible">visible state after toggle</param>
        /// <param name="closeReason">reason for the form closing </param>
        /// <param name="cancel">cancellation flag</param>
        public FormToggleVisibilityEventArgs(string formName, bool isVisible, CloseReason closeReason, bool cancel) : base(closeReason, cancel)
        {
            _formName = formName;
            _isNowVisible = isVisible;
        }
    }
}
