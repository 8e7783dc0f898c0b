/*
 * Lets the user edit power-quality criteria and returns them as a new provider when OK is pressed.
 * LoadCriteriaList takes a provider's criteria, sets aside those that ShouldShow rejects, and
 * sorts the rest into binding lists shown on tabs. A criterion goes to the time-specified tariff
 * list, the single-harmonic list, the interharmonic list or the event list. Any other criterion
 * goes to one of two lists, split on whether its percent of intervals is exactly 100. The combo
 * box picks the set to load: the record's saved criteria, defaults for one of three standards, or
 * a custom set from SerializedCriteriaRepository. The flags _valueChanged, _shouldTrigger and
 * _saved, with the _lastCriteria snapshot, decide when to warn about unsaved edits and when to put
 * a custom set back as it was when selected. OnLoad must create the views before the first
 * LoadCriteriaList, which updates them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraGrid.Views.Base;
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Analyzer.WindowsForms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.Commands;
using AnalyzerResources = Elsalix.PowerView.Analyzer.Properties.Resources;

namespace Elsalix.PowerView.Analyzer
{
    public partial class VoltageQualityCriteriaForm : PowerViewBaseForm, IViewContainer
    {
        #region Private members

        /// <summary>
        /// Provider whose criteria are on screen; replaced by every LoadCriteriaList and edited in
        /// place by UpdateFrequency, UpdateHarmonics and UpdateVoltages.
        /// </summary>
        private IPQCriteriaProvider _criteriaList;
        private readonly AnalysisSettings _analysisSettings;

        /// <summary>
        /// Standard of the loaded set; it goes into the OK result and into new custom sets, and
        /// EN50160 turns on harmonic regeneration when a voltage reference changes.
        /// </summary>
        private PQStandard _standard;
        private VoltageQualityCriteriaNonHarmonicView _someIntervalsView;
        private VoltageQualityCriteriaNonHarmonicView _allIntervalsView;
        private VoltageQualityCriteriaHarmonicView _harmIntervalsView;
        private CurrentQualityCriteriaHarmonicView _currentHarmIntervalsView;
        private VoltageQualityCriteriaEventsView _eventIntervalsView;
        private VoltageTimeSpecifiedQualityCriteriaEventsView _timeSpecifiedIntervalsView;
        /// <summary>
        /// Source of the instrument family, the report-saved criteria and the input to every
        /// default provider.
        /// </summary>
        private readonly PQDataSingleRecord _rec;
        /// <summary>
        /// Stays null unless OK is pressed.
        /// </summary>
        private IPQCriteriaProvider _resultCriteria;
        private IViewSnapshotManager _snapshotManager;
        private readonly Family _instrumentFamily;
        private List<LocalizedPQCriteriaTariffEnum> dataSource;

        /// <summary>
        /// Criteria that ShouldShow rejects; they get no grid but are appended unchanged to the
        /// result so they are not dropped.
        /// </summary>
        private List<PQCriteria> _hidden;
        /// <summary>
        /// Deep copy of the selected custom set, taken when it is loaded, so leaving without saving
        /// can put the stored set back.
        /// </summary>
        private CustomCriteria _lastCriteria;
        /// <summary>
        /// Raised by any property change on a shown criterion; cleared by Save, Save New and every
        /// completed selection.
        /// </summary>
        private bool _valueChanged;
        /// <summary>
        /// True once the current custom set was written out; it stops the _lastCriteria snapshot
        /// from overwriting it on the next selection.
        /// </summary>
        private bool _saved = false;

        #endregion

        public IViewSnapshotManager SnapshotManager
        {
            get
            {
                // Created lazily on first access, so the property never returns null.
                return _snapshotManager ?? (_snapshotManager = new DummyViewSnapshotManager());
            }
        }

        public ICommandManager CommandManager { get; }

        public IPQCriteriaProvider ResultCriteria
        {
            get { return _resultCriteria; }
        }

        #region Private members

        /// <summary>
        /// One binding list per kind of criterion; each grid view gets its list through Update at
        /// the end of LoadCriteriaList.
        /// </summary>
        private readonly BindingList<LocalizedVoltageQualityCriteria> _someIntervalsCriteria = new BindingList<LocalizedVoltageQualityCriteria>();
        private readonly BindingList<LocalizedVoltageQualityCriteria> _allIntervalsCriteria = new BindingList<LocalizedVoltageQualityCriteria>();
        private readonly BindingList<LocalizedVoltageQualityHarmonicCriteria> _harmonicIntervalsCriteria = new BindingList<LocalizedVoltageQualityHarmonicCriteria>();
        /// <summary>
        /// Interharmonic criteria have no tab or view; the list only carries them through to
        /// GetCriteriaFromUi.
        /// </summary>
        private readonly BindingList<LocalizedVoltageQualityInterHarmonicCriteria> _interharmonicIntervalsCriteria = new BindingList<LocalizedVoltageQualityInterHarmonicCriteria>();
        private readonly BindingList<LocalizedVoltageQualityEventsCriteria> _eventIntervalsCriteria = new BindingList<LocalizedVoltageQualityEventsCriteria>();
        private readonly BindingList<LocalizedVoltageQualityHarmonicCriteria> _currHarmIntervalsCriteria = new BindingList<LocalizedVoltageQualityHarmonicCriteria>();
        private readonly BindingList<LocalizedVoltageQualityTimeSpecifiedCriteria> _timeSpecifiedCriteria = new BindingList<LocalizedVoltageQualityTimeSpecifiedCriteria>();

        private readonly SerializedCriteriaRepository _serializedCriteriaRepository = new SerializedCriteriaRepository();

        /// <summary>
        /// Replaced in OnLoad by the sets read from the repository; Save, Save New and Delete write
        /// the whole collection back.
        /// </summary>
        private CustomCriteriaList _customCriteria = new CustomCriteriaList();

        /// <summary>
        /// Stays true until a Cancel at the unsaved-changes prompt, when it turns false so the
        /// handler's own revert of the selection is not prompted again or loaded.
        /// </summary>
        private bool _shouldTrigger = true;

        #endregion

        /// <summary>
        /// The record must carry record properties with an instrument, because the family is read
        /// here; the initial list also sets the starting standard.
        /// </summary>
        public VoltageQualityCriteriaForm(AnalysisSettings settings, IPQCriteriaProvider initialCriteriaList, ICommandManager commandManager, PQDataSingleRecord rec)
        {
            InitializeComponent();
            CenterToScreen();

            _instrumentFamily = rec.PQRecordProperties.ActualInstrumentUsed.Family;
            _analysisSettings = settings;
            CommandManager = commandManager;
            _rec = rec;
            _criteriaList = initialCriteriaList;
            _standard = initialCriteriaList.Standard;


            // The tariff editor shows one localized Description column without a header and stores
            // the tariff's DisplayName as the cell value.
            dataSource = GetTariffSource();
            repositoryItemLookUpEdit1.DataSource = dataSource;
            repositoryItemLookUpEdit1.Columns.Clear();
            repositoryItemLookUpEdit1.ShowHeader = false;
            repositoryItemLookUpEdit1.Columns.Add(new LookUpColumnInfo("Description"));
            repositoryItemLookUpEdit1.DisplayMember = "Description";
            repositoryItemLookUpEdit1.ValueMember = "Item.DisplayName";
        }

        /// <summary>
        /// Wraps each PQCriteriaTariffEnum value returned by GetAll, in that order, so the lookup
        /// can show a localized description.
        /// </summary>
        private List<LocalizedPQCriteriaTariffEnum> GetTariffSource()
        {
            List<LocalizedPQCriteriaTariffEnum> localizedTariffSourceModel = new List<LocalizedPQCriteriaTariffEnum>();

            EnumerationBase<PQCriteriaTariffEnum>.GetAll().ForEach(x => localizedTariffSourceModel.Add(new LocalizedPQCriteriaTariffEnum(x)));

            return localizedTariffSourceModel;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The report-saved entry is offered only when the record holds criteria, so it is
            // first when present and index 0 is otherwise EN50160.
            if(_rec.PQRecord.PQVoltageQualityData.CriteriaList.Count > 0)
            {
                // Built-in entries carry a PQStandard as value while custom entries carry a Guid;
                // cbItems_SelectedValueChanged tells them apart by that type.
                cbItems.Properties.Items.Add(new ComboboxItem(AnalyzerResources.ReportSavedCriteria + " - " + Localization.GetPQStandard(_rec.PQRecord.PQVoltageQualityData.PQStandard), PQStandard.ReportSaved));
            }
            cbItems.Properties.Items.Add(new ComboboxItem(AnalyzerResources.LoadDefaultsForEN50160, PQStandard.EN50160));
            cbItems.Properties.Items.Add(new ComboboxItem(AnalyzerResources.LoadDefaultsForGOST3214432145, PQStandard.GOST_P_54149_2010));
            cbItems.Properties.Items.Add(new ComboboxItem(AnalyzerResources.LoadDefaultsForCHINESE, PQStandard.CHINESE));

            // Views must exist before LoadCriteriaList, which calls Update on each of them.
            _someIntervalsView = new VoltageQualityCriteriaNonHarmonicView(gcSomeIntervals);
            _allIntervalsView = new VoltageQualityCriteriaNonHarmonicView(gcAllIntervals);
            _harmIntervalsView = new VoltageQualityCriteriaHarmonicView(gcHarmIntervals);
            _currentHarmIntervalsView = new CurrentQualityCriteriaHarmonicView(gcCurrIntervals);
            _eventIntervalsView = new VoltageQualityCriteriaEventsView(gcEventIntervals);
            _timeSpecifiedIntervalsView = new VoltageTimeSpecifiedQualityCriteriaEventsView(gcTimeSpecifiedIntervals);

            _someIntervalsView.Init(this);
            _allIntervalsView.Init(this);
            _harmIntervalsView.Init(this);
            _eventIntervalsView.Init(this);
            _currentHarmIntervalsView.Init(this);
            _timeSpecifiedIntervalsView.Init(this);

            LoadCriteriaList(_criteriaList);

           // The time-specified grid groups by quantity type, so groups are opened to show every
           // time row.
           gvTimeSpecifiedIntervals.ExpandAllGroups();

            // Custom sets are listed after the built-in entries, each labelled with its name and
            // localized standard.
            _customCriteria = _serializedCriteriaRepository.LoadCriteria();
            _customCriteria.List.ForEach(x => cbItems.Properties.Items.Add(new ComboboxItem(x.Name + " - " + Localization.GetPQStandard(x.Standard), x.Id)));

            // Selecting the first entry goes through cbItems_SelectedValueChanged, which loads
            // that entry in place of the initial list.
            cbItems.SelectedIndex = 0;
        }
        /// <summary>
        /// Returns false for the five harmonic-angle quantities and for harmonic 1 of U1Harmonics
        /// and I1Harmonics; for example U1Harmonics with HarmonicNumber 1 gives false, with 3 gives
        /// true, and any other quantity gives true.
        /// </summary>
        public static bool ShouldShow(QuantityInfo info)
        {
            switch (info.QuantityType)
            {
                // Do not show harmonic angles - no need to modify these, they are uninteresting for scope of PQ criteria
                case QuantityType.U1_HarmonicAngles:
                case QuantityType.I1_HarmonicAngles:
                case QuantityType.P1_HarmonicAngles:
                case QuantityType.TotalHarmonicAngles:
                case QuantityType.DTotalHarmonicAngles:
                    return false;

                // Do not show first harmonic of these quantities too - no need to modify base frequency, it is specified by standards
                case QuantityType.U1Harmonics:
                    if (info.HarmonicNumber == 1)
                    {
                        return false;
                    }
                    break;

                case QuantityType.I1Harmonics:
                    if (info.HarmonicNumber == 1)
                    {
                        return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds every tab and binding list from the given provider and makes it the current
        /// _criteriaList and _standard.
        /// </summary>
        private void LoadCriteriaList(IPQCriteriaProvider criteriaProvider)
        {
            // All tabs are removed first, so only tabs that get at least one criterion return, in
            // the order their first criterion appears.
            tabs.TabPages.Clear();

            _criteriaList = criteriaProvider;
            _standard = criteriaProvider.Standard;

            _hidden = new List<PQCriteria>();

            var criterias = criteriaProvider.List;
            foreach (var criteria in criterias)
            {
                if (!ShouldShow(criteria.QuantityInfo))
                {
                    _hidden.Add(criteria);
                }
            }

            _someIntervalsCriteria.Clear();
            _allIntervalsCriteria.Clear();
            _harmonicIntervalsCriteria.Clear();
            _interharmonicIntervalsCriteria.Clear();
            _eventIntervalsCriteria.Clear();
            _currHarmIntervalsCriteria.Clear();
            _timeSpecifiedCriteria.Clear();

            foreach (var c in criterias.Where(x => ShouldShow(x.QuantityInfo)))
            {
                // Any edit marks the form dirty and re-arms the unsaved-changes prompt.
                c.OnAnyPropertyChanges().Subscribe(_ =>
                {
                    _valueChanged = true;
                    _shouldTrigger = true;
                });

                // Checks run in a fixed order (tariff, single harmonic, interharmonic, event), and
                // continue makes each criterion land in only the first list that matches.
                if (c.IsTariff)
                {
                    // A tariff criterion also recomputes the time ranges of its quantity whenever
                    // one of its properties changes.
                    c.OnAnyPropertyChanges().Subscribe(ModifyEndTimes);
                    var tariff = new LocalizedVoltageQualityTimeSpecifiedCriteria(c);
                    _timeSpecifiedCriteria.Add(tariff);
                    AddIfNotContained(tabTimeInterval);
                    continue;
                }
                if (c.QuantityInfo.IsSingleHarmonic)
                {
                    var harmonic = new LocalizedVoltageQualityHarmonicCriteria(c);
                    _harmonicIntervalsCriteria.Add(harmonic);
                    AddIfNotContained(tabVoltHarmIntervals);
                    continue;
                }
                if (c.QuantityInfo.IsSingleInterHarmonic)
                {
                    var interharmonic = new LocalizedVoltageQualityInterHarmonicCriteria(c);
                    _interharmonicIntervalsCriteria.Add(interharmonic);
                    continue;
                }
                if (c.QuantityInfo.IsEvent)
                {
                    var events = new LocalizedVoltageQualityEventsCriteria(c);
                    _eventIntervalsCriteria.Add(events);
                    AddIfNotContained(tabEventsIntervals);
                    continue;
                }

                var critWrapper = new LocalizedVoltageQualityCriteria(c);

                // A value of exactly 100 goes to the all-intervals tab; any other, such as 95,
                // goes to the some-intervals tab.
                if (!c.PercentOfIntervalsToConsider.Equals(100))
                {
                    _someIntervalsCriteria.Add(critWrapper);
                    AddIfNotContained(tabSomeIntervals);
                }
                else
                {
                    _allIntervalsCriteria.Add(critWrapper);
                    AddIfNotContained(tabAllIntervals);
                }
            }

            // The threshold is split into its seconds part and its whole total minutes, so 3 min
            // 20 s gives 3 and 20, and 1 h 5 min gives 65 minutes and 0 seconds.
            tbSeconds.Value = criteriaProvider.Settings.LongInterruptionTimeThreshold.Seconds;
            tbMinutes.Value = Convert.ToDecimal(Math.Floor(criteriaProvider.Settings.LongInterruptionTimeThreshold.TotalMinutes));

            _someIntervalsView.Update(_someIntervalsCriteria);
            _allIntervalsView.Update(_allIntervalsCriteria);

            _harmIntervalsView.Update(_harmonicIntervalsCriteria);

            _eventIntervalsView.Update(_eventIntervalsCriteria);

            _currentHarmIntervalsView.Update(_currHarmIntervalsCriteria);

            _timeSpecifiedIntervalsView.Update(_timeSpecifiedCriteria);

            gvSpecifiedPercOfIntervals.BestFitColumns();

            // Local method

            void AddIfNotContained(TabPage page)
            {
                if (!tabs.TabPages.Contains(page))
                {
                    tabs.TabPages.Add(page);
                }
            }
        }

        /// <summary>
        /// Takes every time-specified row with the same quantity type as x, sorted by start time,
        /// removes them, recomputes their end times through NewMethod and adds them back. Example:
        /// rows starting 06:00 and 22:00 become 00:00–06:00 (a new copy of x), 06:00–22:00 and
        /// 22:00–24:00.
        /// </summary>
        private void ModifyEndTimes(PQCriteria x)
        {
            var times = _timeSpecifiedCriteria.Where(y => y.Criteria.QuantityInfo.QuantityType == x.QuantityInfo.QuantityType).OrderBy(c => c.StartTime).ToList();
            times.ForEach(c => _timeSpecifiedCriteria.Remove(c));
            times = NewMethod(times,x);

            _timeSpecifiedCriteria.AddRange(times);
        }

        /// <summary>
        /// Makes the rows, already sorted by start, cover a whole day; an empty list is returned
        /// empty.
        /// </summary>
        private List<LocalizedVoltageQualityTimeSpecifiedCriteria> NewMethod(IList<LocalizedVoltageQualityTimeSpecifiedCriteria> times, PQCriteria x)
        {

            for (int i = 0; i < times.Count(); i++)
            {
                // If the earliest row does not start at zero, a deep copy of x is inserted that
                // runs from 00:00 to that start; it gets the same change subscription as the other
                // tariff rows.
                if (i == 0 && times.ElementAt(i).StartTime != TimeSpan.FromTicks(0))
                {
                    PQCriteria first = x.GetUniqueDeepCopy();
                    first.StartTime = TimeSpan.FromTicks(0);

                    if (times.Count == 0)
                    {
                        first.EndTime = TimeSpan.FromDays(1);
                    }
                    else
                    {
                        first.EndTime = times.ElementAt(0).StartTime;
                    }
                      first.OnAnyPropertyChanges().Subscribe(ModifyEndTimes);
                    

                    times.Insert(0, new LocalizedVoltageQualityTimeSpecifiedCriteria(first));
                    // The recursive call works on the same list in place; its returned list is not
                    // used.
                    NewMethod(times, x);
                }

                // The last row ends at one day, that is 24:00, and every other row ends where the
                // next one starts, so the ranges leave no gaps and do not overlap.
                if (i == times.Count - 1)
                {
                    times.ElementAt(i).EndTime = TimeSpan.FromDays(1);
                }
                else
                {
                    times.ElementAt(i).EndTime = times.ElementAt(i + 1).StartTime;
                }
            }

            return times.ToList();
        }

        /// <summary>
        /// OK Button click event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // DialogResult is set first; the result is then built from the current grids.
            DialogResult = DialogResult.OK;

            var criterias = GetCriteriaFromUi();

            TimeSpan tsInterruptionThreshold;
            try
            {
                // TimeSpan carries extra minutes into hours, so 65 minutes and 0 seconds gives 1 h
                // 5 min; if conversion or construction throws, the error is logged and 3 minutes
                // is used.
                tsInterruptionThreshold = new TimeSpan(0, Convert.ToInt32(tbMinutes.Value), Convert.ToInt32(tbSeconds.Value));
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                tsInterruptionThreshold = new TimeSpan(0, 3, 0);
            }

            // The settings object passed to the constructor is changed in place, and the result
            // provider is built from it.
            _analysisSettings.LongInterruptionTimeThreshold = tsInterruptionThreshold;

            _resultCriteria = new ListCriteriaProvider(_standard, _analysisSettings, criterias);
            Close();
        }

        /// <summary>
        /// Retrieve criteria from the UI elements, create the PQCriteria instances and return them
        /// </summary>
        /// <returns>Return the collection of PQCriteria from the UI elements</returns>
        private IList<PQCriteria> GetCriteriaFromUi()
        {
            // Joins the lists in a fixed order and puts the hidden criteria last, including lists
            // that have no tab.
            var criterias = _someIntervalsCriteria.Select(c => c.Criteria).ToList();

            criterias.AddRange(_timeSpecifiedCriteria.Select(c => c.Criteria));
            criterias.AddRange(_allIntervalsCriteria.Select(c => c.Criteria));
            criterias.AddRange(_harmonicIntervalsCriteria.Select(c => c.Criteria));
            criterias.AddRange(_eventIntervalsCriteria.Select(c => c.Criteria));
            criterias.AddRange(_interharmonicIntervalsCriteria.Select(c => c.Criteria));
            criterias.AddRange(_currHarmIntervalsCriteria.Select(c => c.Criteria));
            criterias.AddRange(_hidden);

            return criterias;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Each default loader builds a fresh provider for the current settings and record and
        /// reloads every tab from it.
        /// </summary>
        private void LoadEn5160Defaults()
        {
            var provider = new EN50160DefaultCriteriaProvider().GetDefault(_analysisSettings, _rec);
            LoadCriteriaList(provider);
        }

        private void LoadGostDefaults()
        {
            // GOST defaults depend on the family of the instrument used for the record.
            IInstrumentBasedGostCriteria provider = new InstrumentBasedGostCriteriaProvider().Get(_rec.PQRecordProperties.ActualInstrumentUsed.Family);

            LoadCriteriaList(new GostDefaultCriteriaProvider(provider).GetDefault(_analysisSettings, _rec));
        }

        private void LoadChineseDefaults()
        {
            IPQCriteriaProvider provider = new ChineseDefaultCriteriaProvider().GetDefault(_analysisSettings, _rec);
            LoadCriteriaList(provider);
        }

        /// <summary>
        /// Every Frequency criterion in the current list gets the new reference, so one edited row
        /// sets them all.
        /// </summary>
        private void UpdateFrequency(double frequency)
        {
            foreach (var item in _criteriaList.List.Where(x => x.QuantityInfo.QuantityType == QuantityType.Frequency))
            {
                item.ReferenceValue = frequency;
            }
        }

        /// <summary>
        /// Drops all U1Harmonics criteria, adds new ones through the EN50160 provider for the
        /// instrument family and the new reference voltage, then reloads every tab.
        /// </summary>
        private void UpdateHarmonics(double boundObjVal)
        {
            _criteriaList.List.RemoveAll(x => x.QuantityInfo.QuantityType == QuantityType.U1Harmonics);
            new EN50160DefaultCriteriaProvider().AddHarmonics(_criteriaList.List, _instrumentFamily, boundObjVal);
            LoadCriteriaList(_criteriaList);
        }

        private void UpdateVoltages(double referenceValue)
        {
            // Every Voltage criterion in the current list gets the new reference value.
            _criteriaList.List.Where(x => x.QuantityInfo.QuantityType == QuantityType.Voltage).ForEach(x=> x.ReferenceValue = referenceValue );
        }

        /// <summary>
        /// Shared by the some-intervals and all-intervals grids; it acts only when the edited row
        /// is a Frequency or Voltage criterion.
        /// </summary>
        private void gvSpecifiedPercentOfIntervals_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            var view = sender as MyGridView;
            if (view == null)
            {
                return;
            }

            // Negative row handles are not data rows, so they are ignored.
            if (e.RowHandle < 0)
            {
                return;
            }

            var obj = (LocalizedVoltageQualityCriteria)view.GetRow(e.RowHandle);

            var qType = obj.Criteria.QuantityInfo.QuantityType;

            if (qType == QuantityType.Frequency)
            {
                UpdateFrequency(obj.Criteria.ReferenceValue);

                view.Invalidate();
            }
            else if(qType == QuantityType.Voltage)
            {
                UpdateVoltages(obj.Criteria.ReferenceValue);

                // Under EN50160 a new voltage reference also regenerates the voltage harmonic
                // criteria.
                if (_standard == PQStandard.EN50160)
                {
                    UpdateHarmonics(obj.Criteria.ReferenceValue);
                }

                view.Invalidate();
            }
        }

        /// <summary>
        /// Handles edits in the time-specified grid. A Tariff edit looks for another row of the
        /// same quantity type and tariff and copies its MaxThreshold; any other edit copies this
        /// row's MaxThreshold to all rows of that quantity type and tariff.
        /// </summary>
        private void myGridView1_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            var view = sender as MyGridView;
            if (view == null)
            {
                return;
            }

            if (e.RowHandle < 0)
            {
                return;
            }

            var obj = (LocalizedVoltageQualityCriteria)view.GetRow(e.RowHandle);
            if(e.Column.FieldName == "Tariff")
             {
                // Scans rows by index and skips the edited row; a null row sets MaxThreshold to 10
                // and ends the scan.
                for (int i = 0, n = gvTimeSpecifiedIntervals.RowCount; i < n; i++)
                {
                    if (i != e.RowHandle)
                    {
                        var row = (LocalizedVoltageQualityTimeSpecifiedCriteria)gvTimeSpecifiedIntervals.GetRow(i);

                        if (row == null)
                        {
                            obj.Criteria.MaxThreshold = 10;
                            break;
                        }

                        if (row.Tariff == obj.Criteria.Identifier)
                        {
                            if (row.Criteria.QuantityInfo.QuantityType == obj.Criteria.QuantityInfo.QuantityType)
                            {
                                obj.MaxThreshold = row.MaxThreshold;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                PQCriteria identifier = obj.Criteria;

                _timeSpecifiedCriteria.Where(x => x.Criteria.QuantityInfo.QuantityType == obj.Criteria.QuantityInfo.QuantityType && x.Criteria.Identifier == identifier.Identifier).ForEach(x => x.Criteria.MaxThreshold = obj.Criteria.MaxThreshold);
               
            }
            // The grid is refreshed because rows other than the edited one may have changed.
            gvTimeSpecifiedIntervals.RefreshData();
        }

        /// <summary>
        /// Opens AddCriteriaForm on the current time rows; any result except Cancel adds the new
        /// criterion, subscribes it and re-tiles its quantity's time ranges.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            using (var addCirteriaForm = new AddCriteriaForm(_timeSpecifiedCriteria))
            {
                if (addCirteriaForm.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }
                var criteria = addCirteriaForm.GetCriteria();
                criteria.OnAnyPropertyChanges().Subscribe(ModifyEndTimes);
                _timeSpecifiedCriteria.Add(new LocalizedVoltageQualityTimeSpecifiedCriteria(criteria));
                ModifyEndTimes(criteria);
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Selected row handles are turned into their row objects before anything is removed
            // from the list.
            var removeIndices = gvTimeSpecifiedIntervals.GetSelectedRows();
            var selectedRows = removeIndices.Select(item => (LocalizedVoltageQualityTimeSpecifiedCriteria)gvTimeSpecifiedIntervals.GetRow(item)).ToList();

            // Removal is refused when nothing is selected or when the first selected row's
            // quantity type has only one row.
            if (!selectedRows.Any() || _timeSpecifiedCriteria.Count(x => x.QuantityType == selectedRows.First().QuantityType) <= 1)
            {
                return;
            }

            // Each removal re-tiles that quantity's ranges, so removing 06:00–22:00 from
            // 00:00–06:00, 06:00–22:00, 22:00–24:00 stretches the first row to 22:00.
            selectedRows.ForEach(x =>
                {
                    _timeSpecifiedCriteria.Remove(x);
                    ModifyEndTimes(x.Criteria);
                });
        }

        /// <summary>
        /// Remove is enabled only when the first selected row does not start at 00:00.
        /// </summary>
        private void gvTimeSpecifiedIntervals_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            var indices = gvTimeSpecifiedIntervals.GetSelectedRows();
            if (indices == null || !indices.Any())
            {
                return;
            }

            var rowhandle = indices.First();
            var row = (LocalizedVoltageQualityTimeSpecifiedCriteria)gvTimeSpecifiedIntervals.GetRow(rowhandle);
            if (row == null)
            {
                return;
            }

            btnRemove.Enabled = row.StartTime != new TimeSpan();
        }

        /// <summary>
        /// Writes the whole custom collection as it stands and clears the dirty flag; nothing is
        /// read from the grids here.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            _valueChanged = false;
            _saved = true;
            _serializedCriteriaRepository.SaveCriteria(_customCriteria);
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // The value is cast to Guid, which holds because Delete is enabled only while a custom
            // entry is selected.
            var id = (Guid)(cbItems.SelectedItem as ComboboxItem).Value;
            // The second button, Cancel, is the default, and any answer other than OK leaves the
            // set in place.
            var result = MessageBox.Show(AnalyzerResources.DeleteCriteriaText, Localization.GetString("Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (result != DialogResult.OK)
            {
                return;
            }

            // The snapshot is cleared before index 0 is selected, so the selection handler cannot
            // add the deleted set back.
            _lastCriteria = null;
            cbItems.Properties.Items.Remove(cbItems.SelectedItem);
            cbItems.SelectedIndex = 0;
            _customCriteria.Remove(id);
            _serializedCriteriaRepository.SaveCriteria(_customCriteria);
        }

        /// <summary>
        /// Runs on every selection change, including the revert it makes itself, so the flag checks
        /// at the top must stay in this order.
        /// </summary>
        private void cbItems_SelectedValueChanged(object sender, EventArgs e)
        {
            var res = DialogResult.OK;
            // Asks only when there are unsaved edits and the prompt is armed.
            if (_valueChanged && _shouldTrigger)
            {
                res = MessageBox.Show(Localization.GetString("CriteriaSavedWarning"), Localization.GetString("Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            }

            // On Cancel the old value is put back, which calls this handler again; that call meets
            // the next check, re-arms the prompt and returns without loading. Trace: edited, pick
            // B, Cancel, revert to A, return.
            if (res == DialogResult.Cancel && _shouldTrigger)
            {
                _shouldTrigger = false;
                var cbEdit = sender as ComboBoxEdit;
                if (cbEdit != null)
                {
                    cbEdit.SelectedItem = cbEdit.OldEditValue;
                }

                return;
            }

            if (!_shouldTrigger && _valueChanged)
            {
                _shouldTrigger = true;
                return;
            }
            // When leaving a custom set that was not saved, the copy taken when it was loaded goes
            // back into _customCriteria. This happens before the new selection is loaded.
            if(_lastCriteria != null && _saved == false)
            {
                _customCriteria.Remove(_lastCriteria.Id);
                _customCriteria.Add(_lastCriteria);
            }
            // The flags are reset for the entry being loaded, even when no snapshot was restored.
            _lastCriteria = null;
            _saved = false;
            _valueChanged = false;
            var selectedValue = (ComboboxItem)((ComboBoxEdit)sender).SelectedItem;

            var valueId = selectedValue.Value;
            if (valueId is PQStandard)
            {
                var standard = (PQStandard)valueId;

                // Built-in entries cannot be saved over or deleted, only saved as a new custom
                // set.
                buttonDelete.Enabled = false;
                buttonSave.Enabled = false;
                 buttonSaveNew.Enabled = true;
                switch (standard)
                {
                    case PQStandard.ReportSaved:
                        buttonSave.Enabled = false;
                        LoadReportSavedCriteria();
                        break;
                    case PQStandard.EN50160:
                        LoadEn5160Defaults();
                        break;
                    case PQStandard.GOST_P_54149_2010:
                        LoadGostDefaults();
                        break;
                    case PQStandard.CHINESE:
                        LoadChineseDefaults();
                        break;
                    default:
                        // Any PQStandard value without a case here throws.
                        throw new NotImplementedException();
                }
                return;
            }

            buttonDelete.Enabled = true;
            buttonSave.Enabled = true;
            buttonSaveNew.Enabled = true;
            // Finds the custom set by the Guid stored in the combo item and loads its criteria
            // under its own standard.
            var customCriteria = _customCriteria.List.FirstOrDefault(x => x.Id == (Guid)selectedValue.Value);
            LoadCriteriaList(new ListCriteriaProvider(customCriteria.Standard, _analysisSettings, customCriteria.List));

            // The snapshot is taken after loading and before any edit, so it holds the set as it
            // was when selected.
            _lastCriteria = (CustomCriteria)customCriteria.GetUniqueDeepCopy();
            _saved = false;
        }

        private void LoadReportSavedCriteria()
        {
            // A deep copy is loaded, so edits act on the copy and not on the record's own criteria
            // data.
            var voltageQualityData = _rec.PQRecord.PQVoltageQualityData.GetUniqueDeepCopy();

            var criteriaProvider = new ListCriteriaProvider(voltageQualityData.PQStandard, _analysisSettings, voltageQualityData.CriteriaList);
            LoadCriteriaList(criteriaProvider);
        }

        private void buttonSaveNew_Click(object sender, EventArgs e)
        {
            using (var addForm = new AddCustomCriteriaForm())
            {
                // The dialog gets the names already taken among the custom sets.
                addForm.TakenNames = _customCriteria.List.Select(x => x.Name).ToList();
                if (addForm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // The new set takes all criteria now in the UI, hidden ones included, under the
                // current standard.
                var customCriteria = new CustomCriteria() { List = GetCriteriaFromUi().ToList(), Standard = _standard, Name = addForm.CriteriaListName };
                // The dirty flag is cleared before the new entry is selected, so the selection
                // handler loads it without prompting.
                _valueChanged = false;
                _customCriteria.Add(customCriteria);
                _serializedCriteriaRepository.SaveCriteria(_customCriteria);
                var item = new ComboboxItem(customCriteria.Name + " - " + Localization.GetPQStandard(customCriteria.Standard), customCriteria.Id);
                cbItems.Properties.Items.Add(item);
                cbItems.SelectedItem = item;
                // Set after the selection handler has run, since that handler resets _saved to
                // false.
                _saved = true;
            }
        }

        /// <summary>
        /// Lookup row for the tariff editor; its Description is localized from the tariff's
        /// DisplayName each time it is read.
        /// </summary>
        private class LocalizedPQCriteriaTariffEnum
        {
            public PQCriteriaTariffEnum Item { get; }

            public LocalizedPQCriteriaTariffEnum(PQCriteriaTariffEnum item)
            {
                Item = item;
            }
            public string Description
            {
                get
                {
                    return Localization.GetString(Item.DisplayName);
                }
            }

            public float TariffLimit { get; set; }
        }
    }
}
