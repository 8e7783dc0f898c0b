/*
 * Builds harmonic table rows per phase: first a THD row, then one row each for the fundamental and
 * odd harmonics 3 to 13. Each row pairs the voltage and current value of the phase. Phases come
 * from the voltage measurements in ascending order. Current measurements and both THD sequences
 * are looked up by that same phase number. Rows are yielded lazily, so every lookup runs only
 * while the sequence is enumerated.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Reporting.LANRIMEX;

public class HarmonicResultsTable
{
    public IEnumerable<HarmonicRow> GetResults(IEnumerable<PQMeasurement> voltageHarmonics, IEnumerable<PQMeasurement> currentHarmonics, IEnumerable<ScalarValue> voltageThd, IEnumerable<ScalarValue> currentThd)
    {
        // These numbers index AsArray directly, and 1 is labelled as the fundamental by
        // GetHarmonicLabel.
        var harmonics = new[]
        {
                1,
                3,
                5,
                7,
                9,
                11,
                13,
        };
        // Duplicate phase numbers are kept, so two voltage measurements for one phase make that
        // phase's rows appear twice, both built from the first match.
        var phases = voltageHarmonics.Select(x => x.QuantityInfo.PhaseNumber).ToArray().OrderBy(x => x);
        foreach (var phase in phases)
        {
            var voltageHarmonic = voltageHarmonics.First(x => x.QuantityInfo.PhaseNumber == phase);
            var currentHarmonic = currentHarmonics.FirstOrDefault(x => x.QuantityInfo.PhaseNumber == phase);
            {
                var row = new HarmonicRow();
                row.Set("Id", phase);
                row.SetString("Harmonic", Localization.GetString("THD"));
                // The column key is the measurement's quantity type name, which keeps voltage and
                // current values in separate cells. Each phase needs an entry in both THD
                // sequences, because First throws otherwise.
                row.Set(voltageHarmonic.QuantityInfo.QuantityType.ToString(), voltageThd.First(x => x.QuantityInfo.PhaseNumber == phase).Value);
                row.Set(currentHarmonic.QuantityInfo.QuantityType.ToString(), currentThd.First(x => x.QuantityInfo.PhaseNumber == phase).Value);
                yield return row;
            }
            foreach (var harmonic in harmonics)
            {
                var row = new HarmonicRow();
                row.Set("Id", phase);
                row.SetString("Harmonic", GetHarmonicLabel(harmonic));
                row.Set(voltageHarmonic.QuantityInfo.QuantityType.ToString(), voltageHarmonic.AsArray[harmonic]);
                row.Set(currentHarmonic.QuantityInfo.QuantityType.ToString(), currentHarmonic.AsArray[harmonic]);
                yield return row;
            }
        }
    }

    /// <summary>
    /// Number 1 returns the localized fundamental label; any other number, such as 5, returns the
    /// localized harmonic-number text.
    /// </summary>
    internal static string GetHarmonicLabel(int number)
    {
        if (number == 1)
        {
            return Localization.GetString("FND");
        }

        return string.Format(Localization.GetHarmonicNumber(number));
    }
}
