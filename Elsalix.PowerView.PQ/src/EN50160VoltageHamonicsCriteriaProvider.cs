/*
 * Supplies fixed voltage harmonic limit tables selected by voltage level. GetCriteria returns a
 * new table object for low, medium or high voltage, and high voltage gets the medium table. Each
 * table maps harmonic orders 2 to 25 to a limit value. Every read of En50160HarmonicsRange builds
 * a new dictionary, so a caller may change what it gets without affecting later reads. Any other
 * VoltageType value throws ArgumentOutOfRangeException.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ
{
    public class EN50160VoltageHamonicsCriteriaProvider
    {
        public static IVoltageHarmonicCriteria GetCriteria(EN50160DefaultCriteriaProvider.VoltageType voltageType)
        {
            switch (voltageType)
            {
                case EN50160DefaultCriteriaProvider.VoltageType.VoltageLow:
                    return new LowHarmonicsRange();
                case EN50160DefaultCriteriaProvider.VoltageType.VoltageMedium:
                    return new MediumHarmonicsRange();
                case EN50160DefaultCriteriaProvider.VoltageType.VoltageHigh:
                    return new MediumHarmonicsRange();
                default:
                    throw new ArgumentOutOfRangeException("voltageType", voltageType, null);
            }
        }

        /// <summary>
        /// Differs from the medium table only at order 15 (1 against 0.5) and order 21 (0.75
        /// against 0.5).
        /// </summary>
        private class LowHarmonicsRange : IVoltageHarmonicCriteria
        {
            public Dictionary<int, double> En50160HarmonicsRange
            {
                get
                {
                    return new Dictionary<int, double>
                    {
                        {2, 2},
                        {3, 5},
                        {4, 1},
                        {5, 6},
                        {6, 0.5},
                        {7, 5},
                        {8, 0.5},
                        {9, 1.5},
                        {10, 0.5},
                        {11, 3.5},
                        {12, 0.5},
                        {13, 3},
                        {14, 0.5},
                        {15, 1},
                        {16, 0.5},
                        {17, 2},
                        {18, 0.5},
                        {19, 1.5},
                        {20, 0.5},
                        {21, 0.75},
                        {22, 0.5},
                        {23, 1.5},
                        {24, 0.5},
                        {25, 1.5}
                    };
                }
            }
        }

        /// <summary>
        /// Its entries for orders 15 and 21 are 0.5; all other orders match the low table.
        /// </summary>
        private class MediumHarmonicsRange : IVoltageHarmonicCriteria
        {
            public Dictionary<int, double> En50160HarmonicsRange
            {
                get
                {
                    return new Dictionary<int, double>
                    {
                        {2, 2},
                        {3, 5},
                        {4, 1},
                        {5, 6},
                        {6, 0.5},
                        {7, 5},
                        {8, 0.5},
                        {9, 1.5},
                        {10, 0.5},
                        {11, 3.5},
                        {12, 0.5},
                        {13, 3},
                        {14, 0.5},
                        {15, 0.5},
                        {16, 0.5},
                        {17, 2},
                        {18, 0.5},
                        {19, 1.5},
                        {20, 0.5},
                        {21, 0.5},
                        {22, 0.5},
                        {23, 1.5},
                        {24, 0.5},
                        {25, 1.5}
                    };
                }
            }
        }
    }
}
