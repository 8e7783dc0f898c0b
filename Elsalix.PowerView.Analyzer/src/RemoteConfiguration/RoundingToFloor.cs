/*
 * Rounds values down to a multiple of a denominator that the injected criteria choose from the
 * value itself, with double, int and decimal overloads.
 */
using System;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class RoundingToFloor : IRounding
    {
        private readonly IRoundingCriteria _criteria;

        public RoundingToFloor(IRoundingCriteria criteria)
        {
            _criteria = criteria;
        }

        public double Round(double value)
        {
            var denominator = _criteria.GetDenominator(Convert.ToDecimal(value));
            // Floors toward negative infinity: 12345.6 gets denominator 100 and becomes 12300,
            // while -1234 gets 10 and becomes -1240.
            return (Math.Floor(value / (double)denominator) * (double)denominator);
        }

        public int Round(int value)
        {
            var denominator = _criteria.GetDenominator(Convert.ToDecimal(value));
            return (int)(Math.Floor(value / (double)denominator) * (double)denominator);
        }

        public decimal Round(decimal value)
        {
            var denominator = _criteria.GetDenominator(value);
            return Math.Floor(value / denominator) * denominator;
        }
    }
}
