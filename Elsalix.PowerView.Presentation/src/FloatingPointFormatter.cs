/*
 * Base for number formatting: in tables, NaN and infinities become the localized empty entry, and
 * other values are formatted with the subclass's Format string through double.ToString.
 */
using System;
namespace Elsalix.PowerView.Presentation
{
    public abstract class FloatingPointFormatter
    {
        public virtual string GetTableFormattedString(double val)
        {
            if (Double.IsNaN(val) || Double.IsInfinity(val))
                return Localization.EmptyRmsTableEntry;

            return GetFormattedString(val);
        }

        public abstract string Format { get; }

        public virtual string GetFormattedString(double val)
        {
            string retStr;

            retStr = val.ToString(Format);

            return retStr;
        }
    }
}
