/*
 * Serves as an abstract WinForms base for recorder panels. Subclasses supply the recorder name,
 * the status display and the data-source update. They raise the four events through protected
 * helpers, and each helper does nothing when no handler is attached.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Xml;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    [TypeDescriptionProviderAttribute(typeof(AbstractControlDescriptionProvider<RecorderUC, UserControl>))]
    public abstract class RecorderUC : UserControl, IRecorderUC
    {
        public abstract string RecorderName { get; }

        public abstract void UpdateRecorderStatusInfo(RecorderStatusInfo recorderStatus);

        public abstract void UpdateDataSource(ProjectUIF_PARAMS projectUifParams);


        public event EventHandler<RecorderTextEventArgs> ReceivedStatusSuccess;
        public event EventHandler<RecorderTextEventArgs> ReceivedStatusError;
        public event EventHandler<RecorderTextEventArgs> ProgressStartedCallback;
        public event EventHandler ProgressStoppedCallback;

        protected RecorderUC()
        {
        }

        /// <summary>
        /// The base version ignores the frequency, so subclasses override it only when they need
        /// it.
        /// </summary>
        public virtual void Update(double frequency)
        {
            
        }

        /// <summary>
        /// The given sender is passed through unchanged, whereas the progress helpers below always
        /// use this control as the sender.
        /// </summary>
        protected void OnReceivedStatusSuccess(Object sender, RecorderTextEventArgs e)
        {
	        ReceivedStatusSuccess?.Invoke(sender, e);
        }

        protected void OnReceivedStatusError(Object sender, RecorderTextEventArgs e)
        {
	        ReceivedStatusError?.Invoke(sender, e);
        }

        protected void OnProgress_Started(string info)
        {
            // The info text reaches subscribers wrapped in a RecorderTextEventArgs.
            ProgressStartedCallback?.Invoke(this, new RecorderTextEventArgs(info));
        }

        protected void OnProgress_Stopped()
        {
            ProgressStoppedCallback?.Invoke(this, EventArgs.Empty);
        }
    }
}
