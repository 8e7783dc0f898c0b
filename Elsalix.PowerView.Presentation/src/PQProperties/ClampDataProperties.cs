/*
 * Wraps one PQClampData for a property grid without changing it. Phase and clamp are turned into
 * localized text on every read, and ToString joins them so the collapsed expandable row shows
 * "phase: clamp".
 */
using System.ComponentModel;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.PQProperties
{
    /// <summary>
    /// Grid view of one clamp of a record's settings (RecordProperties.ClampData), read-only.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ClampDataProperties : GlobalizedObject
    {
        private readonly PQClampData _clampData;

        public ClampDataProperties(PQClampData clampData)
        {
            _clampData = clampData;
        }

        [GlobalizedCategory("Misc")]
        public string Phase
        {
            get { return Localization.GetPhase(_clampData.PhaseNumber); }
        }

        [GlobalizedCategory("Misc")]
        public string Clamp
        {
            get { return Localization.GetClampData(_clampData); }
        }

        public override string ToString()
        {
            // Both parts are built again from the wrapped clamp on each call, so the text follows
            // whatever the clamp holds now.
            return Phase + ": " + Clamp;
        }
    }
}
