/*
 * Picks, from an EN 50160 connection type, a rule that says which criteria to skip for a given
 * voltage. GetCriteria builds a fresh VoltageCoupling and returns the synchronous or the
 * nonsynchronous rule. Both rules drop voltage criteria of the wrong level and the frequency
 * criterion of the other connection type. Any other argument, including the null default, yields a
 * rule that excludes nothing.
 */
namespace Elsalix.PowerView.PQ
{
    public class IgnorableCriteriaProvider : IIgnorableCriteriaProvider
    {
        private class En50160IgnorableSyncCriteria : IIgnorableCriteria
        {
            private readonly VoltageCoupling _voltageCoupling;

            public En50160IgnorableSyncCriteria(VoltageCoupling voltageCoupling)
            {
                _voltageCoupling = voltageCoupling;
            }

            /// <summary>
            /// Voltage criteria: when the coupling rates the voltage as low, the "mv" criterion is
            /// excluded; at any other level, "lv" is excluded. Criteria with other identifiers are
            /// kept.
            /// </summary>
            public bool IsCriteriaExcluded(PQCriteria criteria, double voltage)
            {
                bool isCriteriaExcluded = false;

                if (criteria.QuantityInfo.QuantityType == QuantityType.Voltage)
                {
                    if (_voltageCoupling.GetVoltageType(voltage) == EN50160DefaultCriteriaProvider.VoltageType.VoltageLow && criteria.Identifier == "mv")
                    {
                        isCriteriaExcluded = true;
                    }
                    else if (_voltageCoupling.GetVoltageType(voltage) != EN50160DefaultCriteriaProvider.VoltageType.VoltageLow && criteria.Identifier == "lv")
                    {
                        isCriteriaExcluded = true;
                    }
                }

                // A synchronous connection drops the "nonsync" frequency criterion; the "sync" one
                // stays.
                if (criteria.QuantityInfo.QuantityType == QuantityType.Frequency && criteria.Identifier == "nonsync")
                {
                    isCriteriaExcluded = true;
                }

                return isCriteriaExcluded;
            }
        }

        internal class DummyIgnorableCriteria : IIgnorableCriteria
        {
            /// <summary>
            /// Used whenever no connection type is known, so every criterion is kept.
            /// </summary>
            public bool IsCriteriaExcluded(PQCriteria criteria, double voltage)
            {
                return false;
            }
        }

        private class En50160IgnorableNonsyncCriteria : IIgnorableCriteria
        {
            private readonly VoltageCoupling _voltageCoupling;

            public En50160IgnorableNonsyncCriteria(VoltageCoupling voltageCoupling)
            {
                _voltageCoupling = voltageCoupling;
            }

            public bool IsCriteriaExcluded(PQCriteria criteria, double voltage)
            {
                bool isCriteriaExcluded = false;

                if (criteria.QuantityInfo.QuantityType == QuantityType.Voltage)
                {
                    if (_voltageCoupling.GetVoltageType(voltage) == EN50160DefaultCriteriaProvider.VoltageType.VoltageLow && criteria.Identifier == "mv")
                    {
                        isCriteriaExcluded = true;
                    }
                    else if (_voltageCoupling.GetVoltageType(voltage) != EN50160DefaultCriteriaProvider.VoltageType.VoltageLow && criteria.Identifier == "lv")
                    {
                        isCriteriaExcluded = true;
                    }
                }

                // Mirror of the synchronous rule: here the "sync" frequency criterion is dropped
                // and "nonsync" stays.
                if (criteria.QuantityInfo.QuantityType == QuantityType.Frequency && criteria.Identifier == "sync")
                {
                    isCriteriaExcluded = true;
                }

                return isCriteriaExcluded;
            }
        }

        public IIgnorableCriteria GetCriteria(object criteria = null)
        {
            // The pattern match fails for null or any object that is not a ConnType, and a
            // ConnType value other than these two also falls through to the dummy rule.
            if (criteria is En50160ReportParameters.ConnType type)
            {
                VoltageCoupling voltageCoupling = new VoltageCoupling();
                if (type == En50160ReportParameters.ConnType.Synchronous)
                {
                    return new En50160IgnorableSyncCriteria(voltageCoupling);
                }

                if (type == En50160ReportParameters.ConnType.Nonsynchronous)
                {
                    return new En50160IgnorableNonsyncCriteria(voltageCoupling);
                }
            }

            return new DummyIgnorableCriteria();
        }
    }
}
