/*
 * Builds the connection-check info group for one record, one row per check quantity in a fixed
 * order: voltage, current, optional power inverter, phase, frequency, optional voltage and current
 * sequence, then result. Each row's text comes from ConnectionCheckItemBuilder, fed the values of
 * that quantity filtered from the record's full list. The record's phase wiring decides whether
 * the optional rows appear, and the normalized file version also gates the current-sequence row.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;

namespace Elsalix.PowerView.Presentation.RecordInfo.ConnectionCheck
{
    internal class ConnectionCheckInfoGroupBuilder : ISpecificPropertiesBuilder
    {
        private readonly PQDataSingleRecord _rec;
        private readonly ConnectionCheckItemBuilder _itemBuilder;
        private readonly Collection<ConnectionCheckValue> _items;
        private readonly PhaseWiring _phaseWiring;

        public ConnectionCheckInfoGroupBuilder(PQDataSingleRecord rec)
        {
            _rec = rec;
            // The full list is kept, not just one quantity's values, because the item builder must
            // reach the current-color entries when it formats sequence and result rows.
            _items = rec.PQRecord.PQConnectionCheck;
            _itemBuilder = new ConnectionCheckItemBuilder(_items, rec.GetPhaseType());
            _phaseWiring = rec.GetPhaseWiring();
        }

        public InfoGroup CreateProperties()
        {
            var connChGrp = RecordInfo.CreateGroup("ConnectionCheck");

            // Every quantity shown needs at least one value in the record, because GetText reads
            // the first element of the filtered list to choose a formatter.
            connChGrp.Add(new InfoItem(Localization.GetString("QTypeVoltage"),
                _itemBuilder.GetText(_items.Where(x => x.QuantityType == ConnectionCheckEnum.Voltage).ToList()), false));
            connChGrp.Add(new InfoItem(Localization.GetString("QTypeCurrent"),
                _itemBuilder.GetText(_items.Where(x => x.QuantityType == ConnectionCheckEnum.Current).ToList()), false));
            
            if (IsPowerInverterSupported())
            {
                connChGrp.Add(new InfoItem(Localization.GetString("PowerInverter"),
                    _itemBuilder.GetText(_items.Where(x => x.QuantityType == ConnectionCheckEnum.Power).ToList()), false));
            }

            connChGrp.Add(new InfoItem(Localization.GetString("Phase"),
                _itemBuilder.GetText(_items.Where(x => x.QuantityType == ConnectionCheckEnum.Phase).ToList()), false));
            connChGrp.Add(new InfoItem(Localization.GetString("QTypeFrequency"),
                _itemBuilder.GetText(_items.Where(x => x.QuantityType == ConnectionCheckEnum.Frequency).ToList()), false));

            if (IsVoltageSequenceSupported())
            {
                connChGrp.Add(new InfoItem(Localization.GetString("QTypeVoltage") + " " + Localization.GetString("SequenceNoCaps"),
            _itemBuilder.GetText(_items.Where(x => x.QuantityType == ConnectionCheckEnum.VoltageSequence).ToList()), false));
            }

            if (IsCurrentSequenceSupported())
            {
                connChGrp.Add(new InfoItem(Localization.GetString("QTypeCurrent") + " " + Localization.GetString("SequenceNoCaps"),
                    _itemBuilder.GetText(_items.Where(x => x.QuantityType == ConnectionCheckEnum.CurrentSequence).ToList()), false));
            }

            connChGrp.Add(new InfoItem(Localization.GetString("Result"),
                _itemBuilder.GetText(_items.Where(x => x.QuantityType == ConnectionCheckEnum.Result).ToList()), false));

            return connChGrp;
        }

        private bool IsPowerInverterSupported()
        {
            // Shown only for the two wirings listed here; every other wiring omits the row.
            bool show =
                _phaseWiring == PhaseWiring.WireLto3b2 ||
                _phaseWiring == PhaseWiring.SpecialSinglePhase;
            return show;
        }

        private bool IsVoltageSequenceSupported()
        {
           // Hidden for single-phase, three-phase and special single-phase wiring, and shown for
           // every other wiring.
           return !(_phaseWiring == PhaseWiring.Singlephase ||
                   _phaseWiring == PhaseWiring.Threephase ||
                   _phaseWiring == PhaseWiring.SpecialSinglePhase);
        }
        private bool IsCurrentSequenceSupported()
        {
            // The version check comes first, so an unsupported file version hides the row whatever
            // its wiring; a supported one applies the same wiring rule as voltage sequence.
            if (CurrentSequenceSupported.IsSupported(_rec.PQRecordProperties.FileVersionNormalized))
            {
                return !(_phaseWiring == PhaseWiring.Singlephase ||
                        _phaseWiring == PhaseWiring.Threephase ||
                        _phaseWiring == PhaseWiring.SpecialSinglePhase);
            }

            return false;
        }
    }
}
