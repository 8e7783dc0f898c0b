/*
 * Chooses one display scale and unit prefix per unit from the largest absolute value seen. Callers
 * feed values through FindMaxAbsoluteValueForThisUnit, then call GetDivisorRatioAndUnitPrefix once
 * to fill the scale and prefix tables, then read them back per unit. Power units share one entry
 * through Adjust.
 */
namespace Elsalix.PowerView.PQ
{
	using System;
	using System.Collections.Generic;

	internal class InternalCalculator
	{
        /// <summary>
        /// Fixed at true, so Adjust always folds VA, var and W into Watts and the three energy
        /// units into WattHours.
        /// </summary>
        private readonly Boolean _treatAllPowerUnitsAsOne = true;

        private readonly Dictionary<Unit, Double> _dictMaxValue = new Dictionary<Unit, Double>();
        private readonly Dictionary<Unit, Double> _dictScale = new Dictionary<Unit, Double>();
        private readonly Dictionary<Unit, UnitPrefix> _dictUnitPrefix = new Dictionary<Unit, UnitPrefix>();

        private Unit Adjust(Unit unit)
        {
            if (!_treatAllPowerUnitsAsOne)
                return unit;

            if ((unit == Unit.VoltAmps) ||
                (unit == Unit.VoltAmpsReactive) ||
                (unit == Unit.Watts))
            {
                return Unit.Watts;
            }

            if ((unit == Unit.WattHours) ||
                (unit == Unit.VAHours) ||
                (unit == Unit.VArHours))
            {
                return Unit.WattHours;
            }

            return unit;
        }

        /// <summary>
        /// Uses Dictionary.Add, so a second call throws on keys already filled; before the first
        /// call the getters fall back to scale 1.0 and no prefix.
        /// </summary>
        public void GetDivisorRatioAndUnitPrefix()
		{
			foreach(KeyValuePair<Unit, Double> pair in _dictMaxValue)
			{
                UnitPrefixInfo unitPrefixInfo = new UnitPrefixInfo(pair.Value, 2.0, true); 
				_dictScale.Add(pair.Key, unitPrefixInfo.Ratio);
                _dictUnitPrefix.Add(pair.Key, unitPrefixInfo.UnitPrefix);
			}
		}
        public void FindMaxAbsoluteValueForThisUnit(Unit unit, Double max)
        {
            unit = Adjust(unit);

            if (!_dictMaxValue.TryGetValue(unit, out Double value))
            {
                _dictMaxValue.Add(unit, 0.0);
            }

            // NaN, both infinities and the extreme double values are ignored, but the unit still
            // gets an entry at 0.0. Example: 1500 VA then -2000 W leaves Watts at 2000.
            if (!Double.IsNaN(max) && max < Double.MaxValue && max > Double.MinValue && Math.Abs(max) > value)
            {
                value = Math.Abs(max);
            }

            _dictMaxValue[unit] = value;
        }

        public UnitPrefix GetUnitPrefix(Unit unit)
		{
            unit = Adjust(unit);

			if(_dictUnitPrefix.TryGetValue(unit, out UnitPrefix retVal))
			{
				return retVal;
			}

			return UnitPrefix.None;
		}

		public Double GetUnitScale(Unit unit)
		{
            unit = Adjust(unit);

			if(_dictScale.TryGetValue(unit, out Double retVal))
			{
				return retVal;
			}

			return 1.0;
		}
	}
}
