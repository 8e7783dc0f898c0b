/*
 * Adds a context-menu action for a single selected IP record that edits its voltage-quality
 * analysis criteria. The click handler chooses the standard to start from and calls
 * EditAnalysisCriteria. That method builds the initial criteria and shows the form modally over
 * the main window. On OK it sets an edited copy of the record's voltage-quality data through the
 * explorer's command manager, then refreshes the views.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Opens the analysis criteria of one IP record in VoltageQualityCriteriaForm and stores the
    /// accepted criteria in the record, as one undoable command.
    /// </summary>
    internal class EditAnalysisCriteriaMenuItem : NodeMenuItem
    {
        public EditAnalysisCriteriaMenuItem(ISupportTreeViewModel dataExplorer) : base(dataExplorer)
        {
        }

        public override bool SupportsNode(DataNode dataNode)
        {
            // Shown only when exactly one node is selected, because the handler acts on
            // TreeView.SelectedNode alone.
            return dataNode.DataNodeType.IsNodeTypeRecordIp() && TreeView.SelectedNodes.Count == 1;
        }

        public override bool SupportsNullNode() => false;

        public override MenuGroupType MenuGroupType => MenuGroupType.Action;

        public override string MenuItemText => Resources.EditAnalysisCriteria;

        public override Image MenuItemImage => Resources.PropertiesHS;

        protected override void MenuItemClickedEventHandler(object sender, EventArgs e)
        {
            var dataNode = TreeView.SelectedNode?.DataNode;
            var rec = dataNode?.ActualData as PQDataSingleRecord;
            if (rec == null) return;
            var data = rec.PQRecord.PQVoltageQualityData;
            // The record's stored standard is kept only when it already has criteria; a record
            // with no data or an empty list starts from the factory's default standard for that
            // record.
            var standard = data != null && data.CriteriaList.Count > 0
                ? data.PQStandard
                : CriteriaProviderFactory.GetDefaultAnalysisStandard(rec);
            EditAnalysisCriteria(dataNode, standard);
        }

        /// <summary>
        /// Starts from the record's own criteria when they are for this standard, else from the
        /// standard's defaults (none where the standard has no defaults). OK stores the result.
        /// </summary>
        public DialogResult EditAnalysisCriteria(DataNode dataNode, PQStandard standard)
        {
            var rec = dataNode?.ActualData as PQDataSingleRecord;
            if (rec == null) return DialogResult.Cancel;

            // The settings come from the record in every branch, so the form and a fallback list
            // share them.
            var settings = CriteriaProviderFactory.GetAnalysisSettingsForRecord(rec);
            var data = rec.PQRecord.PQVoltageQualityData;
            IPQCriteriaProvider initial;
            if (data != null && data.CriteriaList.Count > 0 && data.PQStandard == standard)
            {
                initial = new ListCriteriaProvider(standard, settings, data.CriteriaList);
            }
            else
            {
                try
                {
                    // The factory signals a standard without defaults by throwing
                    // NotImplementedException, which the catch below turns into an empty list.
                    initial = CriteriaProviderFactory.CreateDefaultCriteriaProvider(standard, rec);
                }
                catch (NotImplementedException)
                {
                    initial = new ListCriteriaProvider(standard, settings, new List<PQCriteria>());
                }
            }

            using (var form = new VoltageQualityCriteriaForm(settings, initial, DataExplorer.CommandManager, rec))
            {
                var result = form.ShowDialog(MDIParentForm.MainForm);
                if (result != DialogResult.OK || form.ResultCriteria == null)
                {
                    // OK without ResultCriteria is reported as Cancel, so callers see OK only when
                    // something was stored; other results pass through unchanged.
                    return result == DialogResult.OK ? DialogResult.Cancel : result;
                }

                // Edits go to a deep copy, leaving the record's current object untouched until the
                // command assigns newData; a record without data gets a fresh object.
                var newData = data != null ? data.GetUniqueDeepCopy() : new PQVoltageQualityData();
                newData.PQStandard = form.ResultCriteria.Standard;
                newData.LongInterruptionThreshold = form.ResultCriteria.Settings.LongInterruptionTimeThreshold;
                // Clearing before AddRange makes the result replace the copied criteria rather
                // than add to them.
                newData.CriteriaList.Clear();
                newData.CriteriaList.AddRange(form.ResultCriteria.List);

                // The property is set by a PropertyChangeCommand run by the command manager, not
                // assigned directly, and the menu text becomes the command's name.
                DataExplorer.CommandManager.Execute(
                    new PropertyChangeCommand(rec.PQRecord, nameof(PQRecord.PQVoltageQualityData), MenuItemText, newData));
                // Views are refreshed after the command has run, so they show the new criteria.
                DataExplorer.RefreshViews(dataNode);
                return DialogResult.OK;
            }
        }
    }
}
