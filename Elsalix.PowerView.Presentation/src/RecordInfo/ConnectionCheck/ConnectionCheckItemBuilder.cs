/*
 * Turns a list of connection-check values of one quantity into a single line of formatted entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.RecordInfo.ConnectionCheck
{
    internal class ConnectionCheckItemBuilder
    {
        private readonly IList<ConnectionCheckValue> _items;
        private readonly PhaseType _phaseType;

        public ConnectionCheckItemBuilder(IList<ConnectionCheckValue> items, PhaseType phaseType)
        {
            this._items = items;
            this._phaseType = phaseType;
        }

        public string GetText(IList<ConnectionCheckValue> cValue)
        {
            // The formatter is chosen once from the first value's quantity, so the list must be
            // non-empty and hold only one quantity; an empty list throws from First.
            var builder = new ConnectionCheckWrapper(_items, cValue.First().QuantityType);
            var fIState = builder.Get();


            var sb = new StringBuilder();
            foreach (var connectionCheckValue in cValue)
            {
                sb.Append(fIState.GetConnectionCheckString(_phaseType,
                    connectionCheckValue.PhaseNo,
                    connectionCheckValue.Value));
                sb.Append(" ");
            }
            // Entries are joined by spaces, and the trailing space is trimmed.
            return sb.ToString().TrimEnd();
        }
    }
}
