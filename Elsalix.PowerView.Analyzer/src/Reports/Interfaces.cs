/*
 * Declares the contracts for report content. A manager exposes report views and raises events when
 * reports are added or changed. View components either render into an RTF document or append to a
 * print report builder. Each component also carries a name and a print order.
 */
using DW.RtfWriter;
using Elsalix.PowerView.Presentation.TreeModel;
using ReportPrinting;
using System.Collections.Generic;

namespace Elsalix.PowerView.Analyzer.Reports
{
    public interface IReportManager
    {
        IEnumerable<Views.ReportView> Reports { get; }

        event System.EventHandler<ReportViewEventArgs> ReportAdded;
        event System.EventHandler<ReportViewEventArgs> ReportChanged;
    }

    public interface IRichReportComponent : IViewComponent
    {
        void Render(RtfDocument rtb);
    }

    public interface ISimpleReportComponent : IViewComponent
    {
        bool IsRecordSupported(IDataNodeView recordNode);
        bool ShouldIncludeByDefault { get; }
        void AppendComponent(PrintReportBuilder reportBuilder);
    }

    public interface IViewComponent
    {
        int ComponentPrintOrder { get; }

        string Name { get; }
    }
}
