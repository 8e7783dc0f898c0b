/*
 * Form that, once loaded, repaints itself and then hands its Start routine to GuiThreadQueue.
 */
using System;
using Elsalix.PowerView.Analyzer.RemoteConfiguration;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer
{
    public class Download : InstrumentInterfaceForm, IInstrumentInterfaceForm
    {
        #region Construction

        public Download(InstrumentDetectionProgress instrumentDetectionProgress) : base(instrumentDetectionProgress)
        {
            Load += Download_Load;
        }

        #endregion

        #region Event handlers 

        private void Download_Load(object sender, EventArgs e)
        {
            Refresh();
            // Refresh runs first so the form is repainted before Start is queued; Start is not
            // called directly from this handler.
            GuiThreadQueue.Add(Start, 10);
        }

        #endregion
    }
}
