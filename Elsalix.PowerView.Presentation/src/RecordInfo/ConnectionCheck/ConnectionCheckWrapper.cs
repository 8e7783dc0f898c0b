/*
 * Selects the formatter for a connection-check quantity, with voltage and phase sharing one
 * formatter. The two quantities whose color depends on a separate current-color entry receive it
 * from the full value list passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.RecordInfo.ConnectionCheck
{
    internal class ConnectionCheckWrapper
    {
        private readonly IList<ConnectionCheckValue> _items;
        private readonly ConnectionCheckEnum _enumValue;

        public ConnectionCheckWrapper(IList<ConnectionCheckValue> items, ConnectionCheckEnum enumValue)
        {
            this._items = items;
            this._enumValue = enumValue;
        }

        public IConnectionCheck Get()
        {
            switch (_enumValue)
            {
                case ConnectionCheckEnum.Voltage:
                case ConnectionCheckEnum.Phase:
                    return new ConnectionCheckVoltagePhase();
                case ConnectionCheckEnum.Frequency:
                    return new ConnectionCheckFrequency();
                case ConnectionCheckEnum.Current:
                    return new ConnectionCheckCurrent();
                case ConnectionCheckEnum.VoltageSequence:
                    return new ConnectionCheckVoltageSequence();
                case ConnectionCheckEnum.CurrentSequence:
                    // First throws when the list holds no current-color entry, so a
                    // current-sequence row requires one.
                    return new ConnectionCheckCurrentSequence(
                        _items.First(x => x.QuantityType == ConnectionCheckEnum.CurrentColor));
                case ConnectionCheckEnum.Result:
                    // FirstOrDefault passes null when no current-color entry exists, and the
                    // result formatter treats that as green.
                    return new ConnectionCheckResultColored(
                        _items.FirstOrDefault(x => x.QuantityType == ConnectionCheckEnum.CurrentColor));
                case ConnectionCheckEnum.Power:
                    return new ConnectionCheckPower();
                // Any quantity without a case here, including the current-color entry itself,
                // throws.
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
