/*
 * Holds one voltage band's distortion limits and renders that band as a text criterion. The
 * constructor scales the individual-harmonic and THD limits by 1.5 for daily reports and keeps the
 * band bounds as given. GetCriteriaString prints the bounds in kilovolts around the bus label, and
 * the equality members compare all four stored values.
 */
using System;
using Elsalix.PowerView.Reporting.IEEE519.Resources;
using Elsalix.PowerView.Reporting.Properties;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    public class VoltageDistortion : IEquatable<VoltageDistortion>
    {
        public readonly double Low;
        public readonly double High;
        public readonly double Harmonic;
        public readonly double Thd;

        public VoltageDistortion(double low, double high, double individual, double thd, ReportTypeEnum reportType)
        {
            // Daily reports get 1.5 times the limits, e.g. thd 5 becomes Thd 7.5; every other
            // report type keeps 5.
            var multiplier = 1.0;
            if (reportType == ReportTypeEnum.Daily)
            {
                multiplier = 1.5;
            }
            Low = low;
            High = high;
            Harmonic = individual * multiplier;
            Thd = thd * multiplier;
        }

        public string GetCriteriaString()
        {
            var criteria = "";

            // Low at or below zero means no lower bound, so only the upper limit is printed;
            // bounds are divided by 1000 for kilovolts, e.g. High 1000 prints as 1 kV.
            if (Low <= 0)
            {
                criteria += IEEE519VoltageResources.UBus + " ≤ " + PowerView.Presentation.Localization.GetValueWithUnit(High / 1000, new PQ.UnitInfo(PQ.Unit.Volts, PQ.UnitPrefix.Kilo));
            }
            else if (High.Equals(double.MaxValue))
            {
                criteria += PowerView.Presentation.Localization.GetValueWithUnit(Low / 1000, new PQ.UnitInfo(PQ.Unit.Volts, PQ.UnitPrefix.Kilo)) + " &lt; " + IEEE519VoltageResources.UBus;
            }
            else
            {
                criteria += PowerView.Presentation.Localization.GetValueWithUnit(Low / 1000, new PQ.UnitInfo(PQ.Unit.Volts, PQ.UnitPrefix.Kilo)) + " &lt; " + IEEE519VoltageResources.UBus + " ≤ " + PowerView.Presentation.Localization.GetValueWithUnit(High / 1000, new PQ.UnitInfo(PQ.Unit.Volts, PQ.UnitPrefix.Kilo));
            }
            return criteria;
        }

        #region Equality members

        public bool Equals(VoltageDistortion other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Doubles are compared exactly, so limits differing by rounding are unequal.
            return Low.Equals(other.Low) && High.Equals(other.High) && Harmonic.Equals(other.Harmonic) && Thd.Equals(other.Thd);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An instance never equals one of a derived type.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((VoltageDistortion)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Low.GetHashCode();
                // Hashes the same four fields Equals compares; unchecked lets the 397
                // multiplications wrap on overflow.
                hashCode = (hashCode * 397) ^ High.GetHashCode();
                hashCode = (hashCode * 397) ^ Harmonic.GetHashCode();
                hashCode = (hashCode * 397) ^ Thd.GetHashCode();
                return hashCode;
            }
        }

        #endregion
    }
}
