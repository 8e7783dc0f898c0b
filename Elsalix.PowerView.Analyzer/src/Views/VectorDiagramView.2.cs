/*
 * Draws the vectors and scalars of one data node on a VectorSymmetryDiagram and offers that
 * diagram for printing and for the clipboard. Update reads the current setting for hiding neutral
 * channels, fetches the vectors and scalars from the node, passes them to the diagram and
 * refreshes it. The diagram must be set through SetSupportedGuiControl or GetDefaultGuiControl
 * before Update, because Update, the clipboard provider and the nested report all use it.
 * VectorReport adds one single-page section that prints the diagram into the page bounds.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ReportPrinting;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class VectorDiagramView : SingleView
    {
        private VectorSymmetryDiagram _vectorDiagram;
        /// <summary>
        /// False until the first Update sets it; nothing in this class sets it back to false.
        /// </summary>
        private bool _containsData;

        public override Control Control
        {
            get { return this._vectorDiagram; }
        }

        public override void Update(IDataNodeView dataNode)
        {
            this._containsData = true;
            // The same setting is passed to both calls so that vectors and scalars leave out the
            // same neutral channels; a null dataNode throws NullReferenceException here.
            List<VectorValue> vectors = dataNode.GetVectors(SettingsHelper<ViewOptions>.Current.Display.HideNeutralChannelsInPhaseDiagram).ToList();
            List<ScalarValue> scalars = dataNode.GetScalars(SettingsHelper<ViewOptions>.Current.Display.HideNeutralChannelsInPhaseDiagram).ToList();
            this._vectorDiagram.DisplayVectors(vectors, scalars);

            this._containsData = true;
            this._vectorDiagram.Refresh();
        }

        public override bool ContainsData
        {
            get { return this._containsData; }
        }

        public override void SetSupportedGuiControl(Control control)
        {
            // A direct cast, so any control other than a VectorSymmetryDiagram throws
            // InvalidCastException.
            this._vectorDiagram = (VectorSymmetryDiagram)control;
        }

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.VectorDiagram;
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            // Accepts only RecordRms records; LongWaveformVectorDiagramView overrides this for its
            // own record type.
            return recordDataNode.DataNodeType == DataNodeType.RecordRms;
        }

        protected override void InitInternal()
        {
        }

        public override Control GetDefaultGuiControl()
        {
            VectorSymmetryDiagram vectorDiagram = new VectorSymmetryDiagram();
            this.SetSupportedGuiControl(vectorDiagram);
            return vectorDiagram;
        }

        public override bool IsStatic
        {
            get { return true; }
        }

        public override string Text
        {
            get { return Localization.GetString("ViewNameVectorDiagram"); }
        }

        public override string Name
        {
            get { return Localization.GetInvariantString("ViewNameVectorDiagram"); }
        }

        public override int SortOrder
        {
            get { return 500; }
        }

        public override int FocusPriority
        {
            get { return 900; }
        }

        public override IEnumerable<ISimpleReportComponent> SimpleReportComponents
        {
            get { return EnumerableHelper.FromSingleItem((ISimpleReportComponent)new VectorReport(this)); }
        }

        public override IClipboardMenuProvider ClipboardMenuProvider
        {
            // Builds a new provider on each read, wrapping whichever diagram is current at that
            // moment.
            get { return new VectorDiagramClipboardMenuProvider(this._vectorDiagram); }
        }

        private class VectorReport : ISimpleReportComponent
        {
            private readonly VectorDiagramView _parent;

            public VectorReport(VectorDiagramView parent)
            {
                this._parent = parent;
            }

            public string Name
            {
                get { return this._parent.Text; }
            }

            public bool IsRecordSupported(IDataNodeView recordNode)
            {
                return this._parent.IsRecordSupported(recordNode);
            }

            public bool ShouldIncludeByDefault
            {
                get { return true; }
            }

            public void AppendComponent(PrintReportBuilder reportBuilder)
            {
                reportBuilder.AddSection(
                    new SinglePageSection((reportDocument, g, bounds) => this._parent._vectorDiagram.PrintToGraphics(g, bounds.GetRectangleF(), true)));
            }

            public int ComponentPrintOrder
            {
                get { return 1000; }
            }
        }
    }
}
