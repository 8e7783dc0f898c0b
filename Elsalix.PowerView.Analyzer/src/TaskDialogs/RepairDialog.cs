/*
 * Shows a command box of repair actions for a tree node holding a single PQ record, runs the
 * chosen repair, then rebuilds that node's children in the presentation model. Time shift and
 * rescaling open modal forms. The node is rebuilt once the form closes, whatever the result. The
 * unbalance repair first asks for confirmation. It then runs on a background task under a loading
 * message and renames the record. It rebuilds the node on the calling context only if that task
 * did not fault.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using PSTaskDialog;

namespace Elsalix.PowerView.Analyzer.TaskDialogs
{
    public static class RepairDialog
    {
        /// <summary>
        /// Values returned by GetSelectedRepairOption; None stands for a cancelled command box.
        /// </summary>
        private enum RepairOptions
        {
            None,
            TimeShift,
            Rescale,
            RepairUnbalance
        }

        public static void ShowOptions(DataNode dataNode)
        {
            // The `as` cast yields null for a null or non-record payload, and then no dialog is
            // shown at all.
            var record = dataNode.ActualData as PQDataSingleRecord;
            if (record == null)
            {
                return;
            }
            
            var option = GetSelectedRepairOption();
            switch (option)
            {
                case RepairOptions.TimeShift:
                    var timeShiftForm = new TimeShift(record.PQRecordProperties);
                    // ShowDialog blocks until the form closes, so RecreateRecord runs afterwards
                    // and runs even if the user cancelled the form.
                    timeShiftForm.ShowDialog();
                    RecreateRecord(dataNode);
                    break;

                case RepairOptions.Rescale:
                    var signalRescaling = new SignalRescaling(record);
                    signalRescaling.ShowDialog();
                    RecreateRecord(dataNode);
                    break;

                case RepairOptions.RepairUnbalance:
                    var result = MessageBox.Show(Analyzer.Properties.Resources.RepairUnbalanceText, Analyzer.Properties.Resources.RepairUnbalanceWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        var loadingMessage = new AsyncLoadingMessage
                        {
                            Title = Localization.GetString("Warning"),
                            WarningText = Localization.GetString("Processing")
                        };
                        // Cancel is turned off before Show; the message stays open until the
                        // continuation closes it, on success or failure.
                        loadingMessage.DisableCancel();
                        loadingMessage.Show();

                        // StartNew with the default scheduler runs the repair and the rename on a
                        // thread-pool thread, off the UI thread.
                        System.Threading.Tasks.Task.Factory.StartNew(() =>
                        {
                            var ubrep = new UnbalanceRepair(record);
                            ubrep.Repair();
                            var rec = (PQDataSingleRecord)dataNode.ActualData;
                            // The suffix is appended on every successful run, so repairing the
                            // same record twice adds it twice.
                            rec.Name += " " + Localization.GetString("UnbalanceRepairedRecord");
                        }).ContinueWith(antecendent =>
                        {
                            // The continuation is scheduled on the synchronization context
                            // captured when ShowOptions runs. InvokeIfRequired still marshals the
                            // close to the form's own thread if needed.
                            loadingMessage.InvokeIfRequired(x => { x.Close(); });
                            if (antecendent.IsFaulted)
                            {
                                // GetBaseException unwraps the task's AggregateException to the
                                // innermost error. After a fault the node is not rebuilt.
                                MessageBox.Show(antecendent.Exception.GetBaseException().Message, Localization.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            RecreateRecord(dataNode);
                        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                    }

                    break;
                
                case RepairOptions.None:
                    break;
                
                default:
                    break;

            }
        }

        /// <summary>
        /// Does nothing when the node is null or its model is not a PresentationModel.
        /// </summary>
        private static void RecreateRecord(DataNode dataNode)
        {
            (dataNode?.Model as PresentationModel)?.RecreateAllRecordChildNodes(dataNode);
        }

        /// <summary>
        /// Maps the command box result index to an option, in the order the buttons are listed
        /// below.
        /// </summary>
        private static RepairOptions GetSelectedRepairOption()
        {
            IList<ICommandButtonInfo> options = new List<ICommandButtonInfo>
            {
                new CommandButtonInfo(Presentation.Localization.GetString("RepairRecordCmdShiftTimeTxt"),
                    Presentation.Localization.GetString("RepairRecordCmdShiftTimeInfo")),
                new CommandButtonInfo(Presentation.Localization.GetString("RepairRecordCmdRescaleSignalsTxt"),
                    Presentation.Localization.GetString("RepairRecordCmdRescaleSignalsInfo")),
                new CommandButtonInfo(Presentation.Localization.GetString("RepairRecordCmdUnbalanceTxt"),
                    Presentation.Localization.GetString("RepairRecordCmdUnbalanceInfo"))
            };

            var res = TaskDialogManager.ShowCommandBox(Presentation.Localization.GetString("RepairRecordFormTxt"),
                Presentation.Localization.GetString("RepairRecordFormTxt"),
                Presentation.Localization.GetString("RepairRecordLblHelpTxt") + "\n\n" +
                Presentation.Localization.GetString("RepairRecordLabel1Txt"),
                VistaOptionsInputAdapter.GetCommandButtons(options),
                allowCancel: true, commonIcon: Analyzer.Properties.Resources.Rescue.GetIconFromBitmap());
            
            // -1 is the cancel result, allowed because allowCancel is true.
            if (res == -1) //cancel
            {
                return RepairOptions.None;
            }

            if (res == 0) //first command button
            {
                return RepairOptions.TimeShift;
            }

            if (res == 1) //second command button, ..
            {
                return RepairOptions.Rescale;
            }

            if (res == 2)
            {
                return RepairOptions.RepairUnbalance;
            }

            // Any other index has no matching button and throws out through ShowOptions.
            throw new InvalidOperationException();
        }
    }
}
