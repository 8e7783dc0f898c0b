/*
 * Holds energy-meter settings and counters as 13 properties. Every property setter raises a change
 * notification with the property's name, whether or not the value differs. GetUniqueDeepCopy
 * builds a new instance by assigning all 13 properties through their setters. IsDeepCopyOf checks
 * an object of exactly this type field by field and returns true only when all 13 properties are
 * equal. The ratio fields start at -1, and Mode and SelectedQ start at Undefined, so a new
 * instance's defaults can be told apart from explicitly stored zeros.
 */
using Elsalix.PowerView.Common;
using System;

namespace Elsalix.PowerView.PQ
{
    [Serializable]
    public class PQEmeterProperties : NotifyPropertyChangedBase, IUniqueDeepCopy
    {
        private EmeterMode _mode = EmeterMode.Undefined;
        /// <summary>
        /// The four transformer ratio fields default to -1 rather than 0, so a fresh instance
        /// differs from one whose ratios were set to 0 when compared by IsDeepCopyOf.
        /// </summary>
        private int ctRatioPrimary = -1;
        private int vtRatioPrimary = -1;
        private int ctRatioSecondary = -1;
        private int vtRatioSecondary = -1;
        private int _constant;
        private SelectedQ _selectedQ = SelectedQ.Undefined;
        private int _pulses;
        private int _measurementsCount;
        private float _accumulatedEnergy;
        private string _measurementPlace;
        private string _nominalData;
        private string _serialNumber;

        /// <summary>
        /// The setter assigns and notifies unconditionally, so assigning the current value again
        /// still raises a change notification.
        /// </summary>
        public EmeterMode Mode { get => _mode; set { _mode = value; OnPropertyChanged(nameof(Mode)); } }
        public int Constant { get => _constant; set { _constant = value; OnPropertyChanged(nameof(Constant)); } }
        public int CtRatioPrimary { get => ctRatioPrimary; set { ctRatioPrimary = value; OnPropertyChanged(nameof(CtRatioPrimary)); } }
        public int CtRatioSecondary { get => ctRatioSecondary; set { ctRatioSecondary = value; OnPropertyChanged(nameof(CtRatioSecondary)); } }
        public int VtRatioPrimary { get => vtRatioPrimary; set { vtRatioPrimary = value; OnPropertyChanged(nameof(VtRatioPrimary)); } }
        public int VtRatioSecondary { get => vtRatioSecondary; set { vtRatioSecondary = value; OnPropertyChanged(nameof(VtRatioSecondary)); } }
        public SelectedQ SelectedQ { get => _selectedQ; set { _selectedQ = value; OnPropertyChanged(nameof(SelectedQ)); } }
        public int Pulses { get => _pulses; set { _pulses = value; OnPropertyChanged(nameof(Pulses)); } }
        public int MeasurementsCount { get => _measurementsCount; set { _measurementsCount = value; OnPropertyChanged(nameof(MeasurementsCount)); } }
        public float AccumulatedEnergy { get => _accumulatedEnergy; set { _accumulatedEnergy = value; OnPropertyChanged(nameof(AccumulatedEnergy)); } }
        public string MeasurementPlace { get => _measurementPlace; set { _measurementPlace = value; OnPropertyChanged(nameof(MeasurementPlace)); } }
        public string NominalData { get => _nominalData; set { _nominalData = value; OnPropertyChanged(nameof(NominalData)); } }
        public string SerialNumber { get => _serialNumber; set { _serialNumber = value; OnPropertyChanged(nameof(SerialNumber)); } }

        #region IUniqueDeepCopy

        /// <summary>
        /// This explicit interface member forwards to the public typed overload. Interface callers
        /// receive object, while direct callers receive PQEmeterProperties without a cast.
        /// </summary>
        object IUniqueDeepCopy.GetUniqueDeepCopy()
        {
            return GetUniqueDeepCopy();
        }

        public PQEmeterProperties GetUniqueDeepCopy()
        {
            // All 13 properties are assigned here. A property added to the class must be added
            // both here and in IsDeepCopyOf, or copies will silently drop it and comparisons will
            // ignore it. The string properties are copied by reference, which is enough because
            // .NET strings are immutable.
            return new PQEmeterProperties()
            {
                SelectedQ = this.SelectedQ,
                CtRatioPrimary = this.CtRatioPrimary,
                CtRatioSecondary = this.CtRatioSecondary,
                VtRatioPrimary = this.VtRatioPrimary,
                VtRatioSecondary = this.VtRatioSecondary,
                AccumulatedEnergy = this.AccumulatedEnergy,
                Constant = this.Constant,
                MeasurementPlace = this.MeasurementPlace,
                MeasurementsCount = this.MeasurementsCount,
                Mode = this.Mode,
                SerialNumber = this.SerialNumber,
                NominalData = this.NominalData,
                Pulses = this.Pulses
            };
        }

        public bool IsDeepCopyOf(object obj)
        {
            // The exact runtime type must match, so an instance of a derived type is never
            // reported as a deep copy. A null argument also returns false.
            if (obj != null && obj.GetType() == GetType())
            {
                var rhs = obj as PQEmeterProperties;
                if (rhs != null)
                {

                    // The checks stop at the first differing property. Their order only affects
                    // how early a mismatch returns, not the result.
                    if (this.SelectedQ != rhs.SelectedQ)
                    {
                        return false;
                    }

                    if (this.CtRatioPrimary != rhs.CtRatioPrimary)
                    {
                        return false;
                    }

                    if (this.CtRatioSecondary != rhs.CtRatioSecondary)
                    {
                        return false;
                    }

                    if (this.VtRatioPrimary != rhs.VtRatioPrimary)
                    {
                        return false;
                    }

                    if (this.VtRatioSecondary != rhs.VtRatioSecondary)
                    {
                        return false;
                    }

                    // The float is compared for exact equality with no tolerance, so a value that
                    // was recomputed rather than copied may fail this check.
                    if (this.AccumulatedEnergy != rhs.AccumulatedEnergy)
                    {
                        return false;
                    }

                    if (this.Constant != rhs.Constant)
                    {
                        return false;
                    }

                    // The string inequality operator compares contents, so two distinct strings
                    // with equal text match, and two nulls also match.
                    if (this.MeasurementPlace != rhs.MeasurementPlace)
                    {
                        return false;
                    }

                    if (this.MeasurementsCount != rhs.MeasurementsCount)
                    {
                        return false;
                    }

                    if (this.Mode != rhs.Mode)
                    {
                        return false;
                    }

                    if (this.SerialNumber != rhs.SerialNumber)
                    {
                        return false;
                    }

                    if (this.NominalData != rhs.NominalData)
                    {
                        return false;
                    }

                    if (this.Pulses != rhs.Pulses)
                    {
                        return false;
                    }
                    // True is reached only when all 13 properties are equal. Comparing an instance
                    // with itself also returns true, because reference identity is never checked.
                    return true;
                }
            }
            // Reached when the argument is null or its runtime type is not exactly
            // PQEmeterProperties.
            return false;
        }
 
        #endregion
    }
}
