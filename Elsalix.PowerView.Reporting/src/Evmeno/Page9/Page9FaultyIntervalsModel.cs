/*
 * Describes one fault interval by its start time, its duration, a scheduled flag and an optional
 * FactorK that the Scheduled setter rewrites.
 */
using System;

namespace Elsalix.PowerView.Reporting.Evmeno.Page9
{
    public class Page9FaultyIntervalsModel
    {
        private bool _scheduled;

        public int e { get; set; }

        public DateTime FaultyTime { get; set; }

        public TimeSpan Duration { get; set; }

        /// <summary>
        /// Every set overwrites FactorK: true stores 0 and false stores null.
        /// </summary>
        public bool Scheduled
        {
            get
            {
                return _scheduled;
            }
            set
            {
                if (value)
                {
                    FactorK = 0;
                }
                else
                {
                    FactorK = null;
                }

                _scheduled = value;
            }
        }

        public float? FactorK { get; set; }
    }
}
