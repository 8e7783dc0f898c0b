/*
 * Fills a read-only grid with one row per measurement window of a PQ record. SetData groups the
 * record's scalar values by window, adds the fixed columns, then builds each row through local
 * functions that read values and register columns as they go. AddColumn skips field names already
 * recorded in _columns, so a column that is registered again for each window is added only once.
 * Each SetData call clears the columns and replaces the data source. A footer draw handler puts a
 * localized label before the formatted footer value.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.ViewControls
{
    public partial class EmeterViewer : UserControl, Views.ISupportGridControl
    {
        #region Members

        /// <summary>
        /// Display formats: two decimals for most values, four for the energy columns.
        /// </summary>
        private const string NumberFormat = "0.00";
        private const string NumberFormatLong = "0.0000";

        /// <summary>
        /// Field names of the columns already in gvMeter; AddColumn checks it to skip duplicates,
        /// and SetData clears it together with the grid columns.
        /// </summary>
        private readonly System.Collections.Generic.HashSet<string> _columns = new System.Collections.Generic.HashSet<string>();
        /// <summary>
        /// Set in SetData before the row loop; GetCurrent and GetVoltage compare against it to
        /// decide whether a phase column is added.
        /// </summary>
        private int _phaseCount;

        #endregion

        public EmeterViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// PQAllScalars must hold at least one window, because First throws on an empty sequence.
        /// Each window needs exactly one scalar for every quantity read with Single, or Single
        /// throws.
        /// </summary>
        public void SetData(PQRecord pqRecord)
        {
            // GroupBy keeps the order in which keys first appear, so after the sort the groups
            // come in ascending Window order. The query is deferred and runs once for First and
            // again for the loop.
            var emeterMeasurements = pqRecord.PQAllScalars.OrderBy(x => x.Window).GroupBy(x => x.Window);

            // In Active mode the energy is ActiveEnergyConsumed; in any other mode it is
            // ReactiveEnergyConsumedL1.
            ScalarValue GetRegisteredEnergy(System.Collections.Generic.IEnumerable<ScalarValue> s)
            {
                ScalarValue energyScalr = null;
                if (pqRecord.ParentPQDataSingleRecord.PQRecordProperties.EmeterProperties.Mode == EmeterMode.Active)
                {
                    energyScalr = s.Single(x => x.QuantityInfo.QuantityType == QuantityType.ActiveEnergyConsumed);
                }
                else
                {
                    energyScalr = s.Single(x => x.QuantityInfo.QuantityType == QuantityType.ReactiveEnergyConsumedL1);
                }

                return energyScalr;
            }


            BindingList<EmeterViewerRow> emeterViewerRows = new BindingList<EmeterViewerRow>();

            gvMeter.Columns.Clear();
            _columns.Clear();

            // Both energy captions take their unit from the first window's registered-energy
            // scalar only.
            var unitInfo = GetRegisteredEnergy(emeterMeasurements.First()).UnitInfo;
            // The fixed columns are added before the loop, so they come before any column that a
            // row's values register.
            CreateColumnString(nameof(EmeterViewerRow.No), Localization.GetString("EmeterMeasurementNumber"));
            CreateColumnNumericAverage(nameof(EmeterViewerRow.Error), Localization.GetString("EmeterErrorUnit").FormatWith(Localization.GetUnit(Unit.Percent)), NumberFormat);
            CreateColumnNumeric(nameof(EmeterViewerRow.RegisteredEnergy), Localization.GetString("EmeterRegisteredEnergyUnit").FormatWith(Localization.GetUnit(unitInfo)), NumberFormatLong);
            CreateColumnNumeric(nameof(EmeterViewerRow.RegisteredMeterEnergy), Localization.GetString("EmeterRegisteredMeterEnergyUnit").FormatWith(Localization.GetUnit(unitInfo)), NumberFormatLong);

            _phaseCount = pqRecord.ParentPQDataSingleRecord.GetPhaseCount();

            foreach (var singleData in emeterMeasurements)
            {
                // Always reads the ElsalixMeterReactiveEnergyConsumedL1 scalar, whatever the mode.
                double GetRegisteredMeterEnergy()
                {
                    ScalarValue energyScalar = singleData.Single(x => x.QuantityInfo.QuantityType == QuantityType.ElsalixMeterReactiveEnergyConsumedL1);
                    return energyScalar.Value;
                }

                // Uses ApparentPowerFactorTotal when PowerFactorTotal is exactly 0:
                // PowerFactorTotal 0 and ApparentPowerFactorTotal 0.87 give Pf 0.87.
                double GetPowerFactor()
                {
                    CreateColumnNumeric(nameof(EmeterViewerRow.Pf), Localization.GetSymbolPhaseNonHarmonic(QuantityType.PowerFactor, PhaseType.Totals, 0) + " [" + Localization.GetUnit(Unit.None) + "]", NumberFormat);
                    var activePowerFactorScalar = singleData.Single(x => x.QuantityInfo.QuantityType == QuantityType.PowerFactorTotal);
                    double value = activePowerFactorScalar.Value;
                    if (value.Equals(0))
                    {
                        value = singleData.Single(x => x.QuantityInfo.QuantityType == QuantityType.ApparentPowerFactorTotal).Value;
                    }

                    return value;
                }

                // With _phaseCount 1 only the I1 column is added, but I2 and I3 are still read
                // with Single, so each window must contain those scalars.
                double GetCurrent(int phaseNumber)
                {
                    if (phaseNumber <= _phaseCount)
                    {
                        CreateColumnNumeric($"I{phaseNumber}", Localization.GetSymbolPhaseNonHarmonic(QuantityType.Current, PhaseType.Phase, phaseNumber) + " [" + Localization.GetUnit(Unit.Amps) + "]", NumberFormat);
                    }

                    return singleData.Single(x => x.QuantityInfo.QuantityType == QuantityType.Current && x.QuantityInfo.PhaseNumber == phaseNumber).Value;
                }

                // SinglePhase and Delta2El wiring read the phase-1 scalar and all other wirings
                // read phase 0. Apparent power replaces active power when the latter is 0.
                double GetPowerTotal()
                {
                    var phaseWiring = pqRecord.ParentPQDataSingleRecord.PQRecordProperties.ActualSettingsUsed.PhaseWiring;

                    int phaseNumber = 0;
                    if (phaseWiring == PhaseWiring.SinglePhase || phaseWiring == PhaseWiring.Delta2El)
                    {
                        phaseNumber = 1;
                    }

                    ScalarValue pwrScalar = singleData.Single(x => x.QuantityInfo.QuantityType == QuantityType.ActivePowerTotal && x.QuantityInfo.PhaseNumber == phaseNumber);
                    if (pwrScalar.Value == 0)
                    {
                        pwrScalar = singleData.Single(x => x.QuantityInfo.QuantityType == QuantityType.ApparentPowerTotal && x.QuantityInfo.PhaseNumber == phaseNumber);
                    }

                    // The column is added only on the first call, so its unit comes from whichever
                    // scalar the first window picked.
                    CreateColumnNumeric(nameof(EmeterViewerRow.Pt), Localization.GetSymbolPhaseNonHarmonic(QuantityType.ActivePower, PhaseType.Totals) + " [" + Localization.GetUnit(pwrScalar.UnitInfo) + "]", NumberFormat);
                    return pwrScalar.Value;
                }

                // Only voltages with PhaseType.Phase count. A missing voltage returns NaN and
                // registers no column, so a U column appears for the first window that has that
                // voltage.
                double GetVoltage(int phaseNumber)
                {
                    var voltage = singleData.SingleOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.Voltage &&
                                                                  x.QuantityInfo.PhaseNumber == phaseNumber && x.QuantityInfo.PhaseType == PhaseType.Phase);

                    if (voltage is null)
                    {
                        return double.NaN;
                    }

                    if (phaseNumber <= _phaseCount)
                    {
                        CreateColumnNumeric($"U{phaseNumber}", Localization.GetSymbolPhaseNonHarmonic(QuantityType.Voltage, VoltagePhaseTypeLogic.GetPhaseTypeForVoltage(pqRecord.ParentPQDataSingleRecord.PQRecordProperties.ActualSettingsUsed.PhaseWiring), phaseNumber) + " [" + Localization.GetUnit(Unit.Volts) + "]", NumberFormat);
                    }

                    return voltage.Value;
                }

                // No is Key + 1, so window 0 shows as row 1. The initializer runs its assignments
                // in written order, which is the order in which U1 to U3, I1 to I3, Pt and Pf get
                // registered.
                EmeterViewerRow row = new EmeterViewerRow
                {
                    No = singleData.Key + 1,
                    Error = singleData.Single(x => x.QuantityInfo.QuantityType == QuantityType.ElsalixMeterEnergyError).Value,
                    RegisteredMeterEnergy = GetRegisteredMeterEnergy(),
                    RegisteredEnergy = GetRegisteredEnergy(singleData).Value,
                    U1 = GetVoltage(1),
                    U2 = GetVoltage(2),
                    U3 = GetVoltage(3),
                    I1 = GetCurrent(1),
                    I2 = GetCurrent(2),
                    I3 = GetCurrent(3),
                    Pt = GetPowerTotal(),
                    Pf = GetPowerFactor(),
                };

                emeterViewerRows.Add(row);
            }

            // The grid is bound to a new list on each call.
            GridControl.DataSource = emeterViewerRows;
        }

        /// <summary>
        /// A column with no display format and no summary.
        /// </summary>
        private void CreateColumnString(string fieldName, string caption)
        {
            var column = CreateColumn(fieldName, caption);
            AddColumn(column);
        }

        private DevExpress.XtraGrid.Columns.GridColumn CreateColumn(string fieldName, string caption)
        {
            return new DevExpress.XtraGrid.Columns.GridColumn()
            {
                FieldName = fieldName,
                Caption = caption,
                Visible = true,
            };
        }

        /// <summary>
        /// The Average summary is what fills the footer cell that gvMeter_CustomDrawFooterCell
        /// relabels.
        /// </summary>
        private void CreateColumnNumericAverage(string fieldName, string caption, string format)
        {
            var column = CreateColumn(fieldName, caption);

            column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            column.DisplayFormat.FormatString = format;

            var summaryItem = new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Average, DevExpress.Data.SummaryMode.Mixed);
            column.Summary.Add(summaryItem);

            AddColumn(column);
        }

        private void CreateColumnNumeric(string fieldName, string caption, string format)
        {
            var column = CreateColumn(fieldName, caption);
            column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            column.DisplayFormat.FormatString = format;

            AddColumn(column);
        }

        /// <summary>
        /// Each call builds a new column object, and it is dropped when its field name is already
        /// in _columns. This lets the local functions in SetData register columns on every window.
        /// </summary>
        private void AddColumn(DevExpress.XtraGrid.Columns.GridColumn column)
        {
            if (_columns.Contains(column.FieldName))
            {
                return;
            }

            _columns.Add(column.FieldName);
            gvMeter.Columns.Add(column);
        }

        /// <summary>
        /// Runs for each footer cell and overwrites its text with the localized average label
        /// followed by the cell value in two-decimal format.
        /// </summary>
        private void gvMeter_CustomDrawFooterCell(object sender, DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventArgs e)
        {
            var info = new DevExpress.Utils.FormatInfo()
            {
                FormatType = DevExpress.Utils.FormatType.Numeric,
                FormatString = NumberFormat,
            };

            e.Info.DisplayText = Localization.GetString("EmeterErrorAverage") + " " + info.GetDisplayText(e.Info.Value);
        }

        /// <summary>
        /// Gives ISupportGridControl access to gcMeter.
        /// </summary>
        public DevExpress.XtraGrid.GridControl GridControl { get { return gcMeter; } }
    }
}
