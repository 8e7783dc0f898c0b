/*
 * The constructor lists every channel of the record in a checked list and keeps the channels in
 * the same order. Nothing changes until the form closes with OK. At that point each measurement of
 * each checked channel is rescaled by the chosen factor. Closing any other way leaves the record
 * untouched.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.TaskDialogs
{
    /// <summary>
    /// Rescales signals of a record, e.g. after a wrong voltage or current transformer ratio: the
    /// user checks the record's channels and gives one factor; OK multiplies every value of the
    /// checked channels by it.
    /// </summary>
    public class SignalRescaling : WindowsForms.SimpleSettingsForm
    {
        /// <summary>
        /// Parallel to the items of _signals: the list index of a checked entry is its index into
        /// this list.
        /// </summary>
        private readonly List<PQChannel> _channels = new List<PQChannel>();
        private readonly CheckedListBox _signals;
        private readonly NumericUpDown _factor;

        public SignalRescaling(PQDataSingleRecord record)
            : base(Localization.GetString("RepairRecordCmdRescaleSignalsTxt"))
        {
            _signals = AddRow(Properties.Resources.SignalRescalingSignals, new CheckedListBox
            {
                Name = "signals",
                CheckOnClick = true,
                Height = 200,
                Width = 240
            });
            // The factor runs from 0.0001 to 1,000,000 with four decimals and starts at 1.
            _factor = AddRow(Properties.Resources.SignalRescalingFactor, new NumericUpDown
            {
                Name = "factor",
                DecimalPlaces = 4,
                Minimum = 0.0001m,
                Maximum = 1000000m,
                Value = 1m
            });
            foreach (var channel in record.PQRecord.PQChannels)
            {
                _channels.Add(channel);
                _signals.Items.Add(Localization.GetSymbolPhase(channel.QuantityInfo));
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // CheckedIndices are list positions, and they match _channels because both lists
                // are filled in the same loop.
                foreach (int index in _signals.CheckedIndices)
                {
                    foreach (var measurement in _channels[index].PQMeasurements)
                    {
                        // The decimal factor is passed as a double, for example 2.5 for every
                        // measurement of a checked channel.
                        measurement.Rescale((double)_factor.Value);
                    }
                }
            }
            base.OnFormClosing(e);
        }
    }
}
