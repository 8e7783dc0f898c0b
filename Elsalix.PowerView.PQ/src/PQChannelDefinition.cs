/*
 * Abstract base for a channel definition that stores quantity info, unit info and conversion
 * constants, while subclasses decide units, interval types and measurement indexing. The
 * constructor fills all three fields with Empty values or a new instance, so ToString only falls
 * back to its fixed text after a caller sets QuantityInfo to null. SetDefaultUnit reads the record
 * main type from the intermediate data and stores the subclass's GetUnit answer for it as a new
 * UnitInfo.
 */
using System.Xml.Serialization;

namespace Elsalix.PowerView.PQ
{
    public abstract class PQChannelDefinition : ISupportQuantityUnit, ISupportQuantityInfo
    {
        protected ConversionConstants _conversionConstants;

        protected QuantityInfo _quantityInfoField;

        protected UnitInfo _unitInfoField;

        public ConversionConstants ConversionConstants
        {
            get => _conversionConstants;
            set => _conversionConstants = value;
        }

        public abstract Unit GetUnit(RecordMainType recordMainType);

        public abstract Unit GetUnit(RecordMainType recordMainType, IntervalType intervalType);

        public abstract IntervalType GetIntervalType(IntermediateData intermediateData, int measurementNumber);

        public abstract int GetMeasurementIndex(IntervalType intervalType);

        public abstract int GetMeasurementsPerChannel(IntermediateData pqIntermediateData);

        public override string ToString()
        {
            if (_quantityInfoField != null)
            {
                return _quantityInfoField.ToString();
            }

            return "quantity info is null";
        }

        #region ISupportQuantityUnit Members

        public QuantityInfo QuantityInfo
        {
            get => _quantityInfoField;
            set => _quantityInfoField = value;
        }

        public UnitInfo UnitInfo
        {
            get => _unitInfoField;
            set => _unitInfoField = value;
        }

        public void SetDefaultUnit(IntermediateData intermediateData)
        {
            _unitInfoField = new UnitInfo(GetUnit(intermediateData.Properties.MainType));
        }

        #endregion

        protected PQChannelDefinition()
        {
            _quantityInfoField = Elsalix.PowerView.PQ.QuantityInfo.Empty;
            _unitInfoField = Elsalix.PowerView.PQ.UnitInfo.Empty;
            _conversionConstants = new ConversionConstants();
        }

        /// <summary>
        /// MemberwiseClone copies fields shallowly, so objects held by reference-type fields are
        /// shared between the original and the clone.
        /// </summary>
        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }
}
