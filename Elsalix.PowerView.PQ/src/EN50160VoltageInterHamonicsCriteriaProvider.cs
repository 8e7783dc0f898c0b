/*
 * Supplies the interharmonic limit table, which maps orders 2 to 25 to positive infinity.
 * GetCriteria returns a new table object on every call, and each read of En50160HarmonicsRange
 * builds a new dictionary.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ
{
    public class EN50160VoltageInterHamonicsCriteriaProvider
    {
        public static IVoltageHarmonicCriteria GetCriteria()
        {
            return new InterHarmonicsRange();
        }

        private class InterHarmonicsRange : IVoltageHarmonicCriteria
        {
            public Dictionary<int, double> En50160HarmonicsRange
            {
                get
                {
                    // Every entry is positive infinity, so a greater-than test of any finite value
                    // against an entry is false, and so is the same test with NaN.
                    return new Dictionary<int, double>
                    {
                        {2, Double.PositiveInfinity},
                        {3, Double.PositiveInfinity},
                        {4, Double.PositiveInfinity},
                        {5, Double.PositiveInfinity},
                        {6, Double.PositiveInfinity},
                        {7, Double.PositiveInfinity},
                        {8, Double.PositiveInfinity},
                        {9, Double.PositiveInfinity},
                        {10, Double.PositiveInfinity},
                        {11, Double.PositiveInfinity},
                        {12, Double.PositiveInfinity},
                        {13, Double.PositiveInfinity},
                        {14, Double.PositiveInfinity},
                        {15, Double.PositiveInfinity},
                        {16, Double.PositiveInfinity},
                        {17, Double.PositiveInfinity},
                        {18, Double.PositiveInfinity},
                        {19, Double.PositiveInfinity},
                        {20, Double.PositiveInfinity},
                        {21, Double.PositiveInfinity},
                        {22, Double.PositiveInfinity},
                        {23, Double.PositiveInfinity},
                        {24, Double.PositiveInfinity},
                        {25, Double.PositiveInfinity}
                    };
                }
            }
        }
    }
}
