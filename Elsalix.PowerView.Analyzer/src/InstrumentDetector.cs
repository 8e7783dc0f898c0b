/*
 * Stores a text, an untyped object and intranet communication parameters passed to its constructor
 * in private fields; the class does nothing else with them.
 */
using Elsalix.PowerView.Analyzer;
using Elsalix.PowerView.Analyzer.WindowsForms;
using Elsalix.PowerView.Connections;
using Exception=System.Exception;
using System;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer
{
    internal class InstrumentDetector
    {
        private IntranetCommunicationParameters myCommParameters;
        private object p;
        private string text;

        public InstrumentDetector(string text, object p, IntranetCommunicationParameters myCommParameters)
        {
            this.text = text;
            this.p = p;
            this.myCommParameters = myCommParameters;
        }
    }
}
