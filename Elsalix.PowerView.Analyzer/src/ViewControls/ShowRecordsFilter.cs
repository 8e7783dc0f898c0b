/*
 * Lets the user hide record sub-types with check boxes and raises RecordsFiltered with the entries
 * that remain. Init must run first: it stores the entry list and lays out one check box per
 * distinct sub-type; before that, check box changes raise nothing. Each change refilters the whole
 * stored list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.ViewControls
{
	public partial class ShowRecordsFilter : UserControl
	{
		public event EventHandler<RecordListDownloadedEventArgs> RecordsFiltered;
		private List<IntermediateData> _pqRecordEntries;

		public void Init(List<IntermediateData> pqRecordEntries, IEnumerable<RecordSubType> types)
		{
			_pqRecordEntries = pqRecordEntries;

			// A check box removed here keeps its Checked value, which Predicate still reads.
			tableLayoutPanel1.Controls.Clear();

			IOrderedEnumerable<RecordSubType> subTypes = types.Distinct().OrderBy(x => x);
			// Cells are (column, row) pairs filled in order: column 0 rows 0 and 1, then column 1,
			// then column 2.
			IList<Tuple<int, int>> controlPositions = new[]
			{
				new Tuple<int, int>(0, 0), new Tuple<int, int>(0, 1), new Tuple<int, int>(1, 0),
				new Tuple<int, int>(1, 1), new Tuple<int, int>(2, 0), new Tuple<int, int>(2, 1)
			}.ToList();

			// Every sub-type passed to Init must be a key here; Inrush and InrushV2 share one box.
			Dictionary<RecordSubType, Control> dictionary = new Dictionary<RecordSubType, Control>()
			{
				{RecordSubType.General, chbShowGeneral},
				{RecordSubType.Snapshot, chbShowSnapshot},
				{RecordSubType.Transient, chbShowTransient},
				{RecordSubType.Triggered, chbShowWaweform},
				{RecordSubType.Inrush, cbInrush},
				{RecordSubType.InrushV2, cbInrush},
				{RecordSubType.Emeter, cbEmeter}
			};

			for (int ind = 0; ind < subTypes.Count(); ind++)
			{
				tableLayoutPanel1.Controls.Add(dictionary[subTypes.ElementAt(ind)],
				  controlPositions.ElementAt(ind).Item1, controlPositions.ElementAt(ind).Item2);
			}
		}

		private void OnRecordsFiltered(IEnumerable<IntermediateData> filtered)
		{
			RecordsFiltered?.Invoke(this, new RecordListDownloadedEventArgs(filtered.ToArray()));
		}

		public ShowRecordsFilter()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Keeps an entry unless the box for its sub-type is unchecked; for example, with cbInrush
		/// cleared, both Inrush and InrushV2 entries are dropped.
		/// </summary>
		bool Predicate(IntermediateData intermediateData)
		{
			bool shouldRemain = true;

			if (!chbShowGeneral.Checked)
			{
				if (intermediateData.Properties.SubType == RecordSubType.General)
				{
					shouldRemain = false;
				}
			}
			if (!chbShowTransient.Checked)
			{
				if (intermediateData.Properties.SubType == RecordSubType.Transient)
				{
					shouldRemain = false;
				}
			}
			if (!chbShowWaweform.Checked)
			{
				if (intermediateData.Properties.SubType == RecordSubType.Triggered)
				{
					shouldRemain = false;
				}
			}
			if (!chbShowSnapshot.Checked)
			{
				if (intermediateData.Properties.SubType == RecordSubType.Snapshot)
				{
					shouldRemain = false;
				}
			}
			if (!cbInrush.Checked)
			{
				if (intermediateData.Properties.SubType == RecordSubType.InrushV2 ||
				    intermediateData.Properties.SubType == RecordSubType.Inrush)
				{
					shouldRemain = false;
				}
			}
			if (!cbEmeter.Checked)
			{
				if (intermediateData.Properties.SubType == RecordSubType.Emeter)
				{
					shouldRemain = false;
				}
			}

			return shouldRemain;
		}

		private void chbshowRecord_CheckedChanged(object sender, EventArgs e)
		{
			if (_pqRecordEntries == null)
			{
				return;
			}

			// Where is lazy; the ToArray in OnRecordsFiltered evaluates it against the current
			// check states.
			var filtered = _pqRecordEntries.Where(Predicate);

			OnRecordsFiltered(filtered);
		}
	}
}
