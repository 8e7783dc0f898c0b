/*
 * Copies the transient trigger levels and envelope values for voltage, neutral voltage, current
 * and neutral current from the parsed XML parameters onto an existing settings object. Only the
 * values that parse are copied. Any field whose text fails to parse keeps the value the object
 * already had.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml.Settings;

namespace Elsalix.PowerView.V3.Common.PQBuilding.InrushRecord
{
    public class TransientSettingsBuilder
    {
        private readonly ProjectUIF_PARAMSTRANSIENTS_RECORD_PARAMS _parameters;
        /// <summary>
        /// Owned by the caller. Build changes this instance in place and returns it rather than a
        /// copy.
        /// </summary>
        private readonly TransientXtSettings _settings;

        public TransientSettingsBuilder(ProjectUIF_PARAMSTRANSIENTS_RECORD_PARAMS parameters,
            TransientXtSettings settings)
        {
            _parameters = parameters;
            _settings = settings;
        }

        public TransientXtSettings Build()
        {
            // Without parameters the settings come back untouched.
            if (_parameters == null) return _settings;

            // The one out variable is reused by every check, but each field is assigned only
            // inside its own successful branch, so a failed parse never leaks the previous value.
            if (_parameters.LEVEL_U.TryParseDouble(out var doubleValue))
            {
                _settings.LevelU = doubleValue;
            }

            if (_parameters.LEVEL_UN.TryParseDouble(out doubleValue))
            {
                _settings.LevelUn = doubleValue;
            }

            if (_parameters.ENV_U.TryParseDouble(out doubleValue))
            {
                _settings.EnvU = doubleValue;
            }

            if (_parameters.ENV_UN.TryParseDouble(out doubleValue))
            {
                _settings.EnvUn = doubleValue;
            }

            if (_parameters.LEVEL_I.TryParseDouble(out doubleValue))
            {
                _settings.LevelI = doubleValue;
            }

            if (_parameters.LEVEL_IN.TryParseDouble(out doubleValue))
            {
                _settings.LevelIn = doubleValue;
            }

            if (_parameters.ENV_I.TryParseDouble(out doubleValue))
            {
                _settings.EnvI = doubleValue;
            }

            if (_parameters.ENV_IN.TryParseDouble(out doubleValue))
            {
                _settings.EnvIn = doubleValue;
            }

            // The result is the same instance given to the constructor, so calling Build again
            // just reapplies the same values.
            return _settings;
        }
    }
}
