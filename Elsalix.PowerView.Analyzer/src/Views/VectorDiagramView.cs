/*
 * Shows a record's phase vectors in a diagram control of type T, and gives that same control to
 * clipboard copying and printed reports. The control comes from GetDefaultGuiControl, which
 * creates a new T, or from SetSupportedGuiControl. Update, Control, ClipboardMenuProvider and
 * report printing all use it afterwards, so one of those two calls must come first. Update reads
 * vectors and the quantity type from the node and marks the view as holding data.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;

using Elsalix.PowerView.Analyzer.Reports;

using ReportPrinting;

using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// T needs a parameterless constructor so that GetDefaultGuiControl can create the control
    /// itself.
    /// </summary>
    internal class VectorDiagramView<T> : SingleView
        where T : VectorSymmetryDiagramBase, new()
    {
        #region Private fields

        private T _vectorDiagram;

        /// <summary>
        /// Starts false and is set only by Update. Nothing shown resets it.
        /// </summary>
        private bool _containsData;
        #endregion
        #region Public Properties

        public override Control Control
        {
            get { return _vectorDiagram; }
        }
        #endregion
        #region Public methods

        public override void Update(IDataNodeView dataNode)
        {
            _containsData = true;
            // The current display option is read on every update and decides whether neutral
            // channels are left out of the vectors.
            IEnumerable<VectorValue> vectors = dataNode.GetVectors(SettingsHelper<ViewOptions>.Current.Display.HideNeutralChannelsInPhaseDiagram);

            // The quantity type of the frequency sync setting actually used for the record is
            // passed to the diagram together with the vectors.
            var qt = dataNode.RecordProperties.ActualSettingsUsed.FrequencySyncQuantity.QuantityType;

            _vectorDiagram.DisplayVectors(new QuantityDisplayVectorNumbers(), vectors, qt);

            _containsData = true;
            // Redraws the control after the new vectors have been set.
            _vectorDiagram.Refresh();
        }

        public override bool ContainsData
        {
            get { return _containsData; }
        }

        public override void SetSupportedGuiControl(Control control)
        {
            // The as cast gives null for a control that is not a T, and that leaves the view with
            // no diagram.
            _vectorDiagram = control as T;
        }

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            // Only phase diagram nodes are accepted.
            return dataNodeType == DataNodeType.PhaseDiagram;
        }

        #endregion

        #region Protected methods

        protected override void InitInternal()
        {
        }
        #endregion

        public override Control GetDefaultGuiControl()
        {
            var newControl = new T();
            SetSupportedGuiControl(newControl);
            return newControl;
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return recordDataNode.DataNodeType.IsNodeTypeRecordIp();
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
            // Uses the invariant string, while Text uses the localized one for display.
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
            get
            {
                // Each read creates a new report component bound to this view.
                return EnumerableHelper.FromSingleItem<ISimpleReportComponent>(new VectorReport(this));
            }
        }

        public override IClipboardMenuProvider ClipboardMenuProvider
        {
            // Each read creates a new provider that wraps the current diagram control.
            get { return new VectorDiagramClipboardMenuProvider(_vectorDiagram); }
        }

        /// <summary>
        /// Prints the parent's diagram as a single report page, and takes its name and record
        /// support from the parent.
        /// </summary>
        private class VectorReport : ISimpleReportComponent
        {
            private readonly VectorDiagramView<T> _parent;

            public VectorReport(VectorDiagramView<T> parent)
            {
                _parent = parent;
            }

            #region Implementation of IViewComponent

            public string Name
            {
                get { return _parent.Text; }
            }

            public bool IsRecordSupported(IDataNodeView recordNode)
            {
                return _parent.IsRecordSupported(recordNode);
            }

            #endregion

            #region Implementation of IReportComponent

            public bool ShouldIncludeByDefault => true;

            public void AppendComponent(PrintReportBuilder reportBuilder)
            {
                // The lambda reads the parent's control when the page is printed, not when the
                // section is added, so the printout shows the diagram as it is at print time.
                var section = new SinglePageSection((reportDocument, g, bounds) =>
                {
                    _parent._vectorDiagram.PrintToGraphics(g, bounds.GetRectangleF(), true);
                });
                reportBuilder.AddSection(section);
            }

            public int ComponentPrintOrder
            {
                get { return 1000; }
            }

            #endregion
        }
    }
}
