/*
 * Exposes transient parameters, stored as strings on an IProjectUIF_PARAMS object, as decimal
 * properties for binding. Each getter parses the stored text and each setter writes back
 * invariant-culture scientific notation. Reads and writes go straight to the supplied parameters
 * object, with no local copy.
 */
using System.Globalization;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml.Settings;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public sealed class TransientSettingsBinding
    {
        private readonly IProjectUIF_PARAMS _parameters;
        public TransientSettingsBinding(IProjectUIF_PARAMS parameters)
        {
            _parameters = parameters;
        }
        /// <summary>
        /// The setter keeps seven significant digits: 230 becomes "2.300000E+002" and 1.23456789
        /// becomes "1.234568E+000", so extra precision is lost on a round trip. The getter ignores
        /// TryParseDecimal's success flag and returns whatever it writes to the out value.
        /// </summary>
        public decimal Tra_LvlU { get { SystemExtensions.TryParseDecimal(_parameters.Tra_LvlU, out decimal value); return value; } set { _parameters.Tra_LvlU = string.Format(CultureInfo.InvariantCulture, "{0:E6}", value); } }
        /// <summary>
        /// The remaining properties repeat this parse-and-format pattern, each for its own matching
        /// parameter string.
        /// </summary>
        public decimal Tra_LvlUN { get { SystemExtensions.TryParseDecimal(_parameters.Tra_LvlUN, out decimal value); return value; } set { _parameters.Tra_LvlUN = string.Format(CultureInfo.InvariantCulture, "{0:E6}", value); } }
        public decimal Tra_EnvU { get { SystemExtensions.TryParseDecimal(_parameters.Tra_EnvU, out decimal value); return value; } set { _parameters.Tra_EnvU = string.Format(CultureInfo.InvariantCulture, "{0:E6}", value); } }
        public decimal Tra_EnvIN { get { SystemExtensions.TryParseDecimal(_parameters.Tra_EnvIN, out decimal value); return value; } set { _parameters.Tra_EnvIN = string.Format(CultureInfo.InvariantCulture, "{0:E6}", value); } }
        public decimal Tra_EnvI { get { SystemExtensions.TryParseDecimal(_parameters.Tra_EnvI, out decimal value); return value; } set { _parameters.Tra_EnvI = string.Format(CultureInfo.InvariantCulture, "{0:E6}", value); } }
        public decimal Tra_LvlIN { get { SystemExtensions.TryParseDecimal(_parameters.Tra_LvlIN, out decimal value); return value; } set { _parameters.Tra_LvlIN = string.Format(CultureInfo.InvariantCulture, "{0:E6}", value); } }
        public decimal Tra_LvlI { get { SystemExtensions.TryParseDecimal(_parameters.Tra_LvlI, out decimal value); return value; } set { _parameters.Tra_LvlI = string.Format(CultureInfo.InvariantCulture, "{0:E6}", value); } }
    }
}
