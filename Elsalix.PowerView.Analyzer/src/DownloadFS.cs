/*
 * Downloads through the inherited instrument form: on Load it repaints itself, then queues the
 * Start method on GuiThreadQueue with 10, so the download begins only after the form has been
 * drawn.
 */
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.WindowsForms;
using InstrumentInterfaceFormFS = Elsalix.PowerView.Analyzer.WindowsForms.InstrumentInterfaceFormFS;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using System.Threading;
using System;


namespace Elsalix.PowerView.Analyzer
{
    public class DownloadFS : InstrumentInterfaceFormFS, IInstrumentInterfaceForm
    {
        public DownloadFS()
        {
            Load += Download_Load;
        }

        void Download_Load(object sender, System.EventArgs e)
        {
            Refresh();
            GuiThreadQueue.Add(new ThreadStart(Start), 10);
        }

    }
}
