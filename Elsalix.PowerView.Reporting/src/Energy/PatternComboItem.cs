/*
 * Pairs a recurrence pattern element with format parameters; ToString uses the element's own text
 * as the format string and fills its placeholders from those parameters.
 */
namespace Elsalix.PowerView.Reporting.Energy
{
    internal class PatternComboItem
    {
        private readonly object[] _parameters;

        public RecurrencePatternElementType Value { get; }

        public PatternComboItem(RecurrencePatternElementType value, params object[] parameters)
        {
            _parameters = parameters;
            Value = value;
        }

        public override string ToString()
        {
            return string.Format(Value.ToString(), _parameters);
        }
    }
}
