/*
 * Keeps the reports created during the manager's lifetime and announces each new one.
 * CreateNewReport renders the given components, in the order they are enumerated, into one RTF
 * document and shows it in a new view. It then stores the view and raises ReportAdded.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Analyzer.Views;

namespace Elsalix.PowerView.Analyzer.Reports
{
    public class ReportManager : IReportManager
    {
        private readonly List<ReportView> _reports = new List<ReportView>();
        
        internal void CreateNewReport(IEnumerable<IRichReportComponent> components)
        {
            // View numbers follow the list count, so the third report created gets number 3.
            var view = new ReportView(_reports.Count + 1);
            var generator = new RichReportGenerator();

            foreach (var richReportComponent in components)
            {
                generator.InsertComponent(richReportComponent);
            }

            // Rendering happens before the view is stored and announced, so ReportAdded handlers
            // receive a filled view.
            generator.Render(view.RichTextBox);

            _reports.Add(view);

            OnReportAdded(view);
        }

        public event EventHandler<ReportViewEventArgs> ReportAdded;

        protected void OnReportAdded(ReportView view)
        {
            // Copying the delegate first keeps a handler that is removed between the check and the
            // call from causing a null invocation.
            var handler = ReportAdded;
            handler?.Invoke(this, new ReportViewEventArgs(view));
        }

        public event EventHandler<ReportViewEventArgs> ReportChanged;

        protected void OnReportChanged(ReportView view)
        {
            var handler = ReportChanged;
            handler?.Invoke(this, new ReportViewEventArgs(view));
        }

        public IEnumerable<ReportView> Reports => _reports;
    }
}
