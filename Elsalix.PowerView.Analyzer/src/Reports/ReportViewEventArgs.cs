/*
 * Event data carrying a single ReportView, set in the constructor and read-only afterwards.
 */
using System;
using Elsalix.PowerView.Analyzer.Views;

namespace Elsalix.PowerView.Analyzer.Reports
{
    public class ReportViewEventArgs : EventArgs
    {
        public ReportView ReportView { get; }

        public ReportViewEventArgs(ReportView view)
        {
            ReportView = view;
        }
    }
}
