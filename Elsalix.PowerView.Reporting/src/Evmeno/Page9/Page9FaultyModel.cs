/*
 * Holds one faulty row whose FactorK depends on the Scheduled flag.
 */
using System;

namespace Elsalix.PowerView.Reporting.Evmeno.Page9
{
    public class Page9FaultyModel
    {
        public int e { get; set; }

        public DateTime FaultyTime { get; set; }

        public TimeSpan Duration { get; set; }

        private bool _scheduled;

        public bool Scheduled
        {
            get
            {
                return _scheduled;
            }
            // Setting Scheduled overwrites FactorK: true sets it to 0 and false sets it to null.
            // Any FactorK set earlier is lost, so set FactorK after Scheduled.
            set
            {
                if (value)
                    FactorK = 0;
                else
                    FactorK = null;
                _scheduled = value;
            }
        }

        public float? FactorK { get; set; }
    }
}
