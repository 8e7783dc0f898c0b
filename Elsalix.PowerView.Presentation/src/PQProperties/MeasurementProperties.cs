/*
 * Presents one PQMeasurement in a localized property display: the name and quantity details come
 * through Localization lookups, and the sample values appear as an editable float array. Writing
 * the array copies values into the measurement, recalculates its features and notifies the owning
 * record.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.PQProperties
{
    public class MeasurementProperties : GlobalizedProperties
    {
        private readonly PQMeasurement _meas;

        public MeasurementProperties(PQMeasurement meas)
        {
            _meas = meas;
        }

        [GlobalizedCategory("BasicInfo")]
        public string Name
        {
            get { return _meas.Name; }
        }

        [GlobalizedCategory("QuantityInfo")]
        public string QuantityType
        {
            // Walks ParentChannel.QuantityInfo, so the measurement must have a parent channel.
            get { return Localization.GetQuantityType(_meas.ParentChannel.QuantityInfo.QuantityType); }
        }

        [GlobalizedCategory("QuantityInfo")]
        public string PhaseType
        {
            get { return Localization.GetPhaseDescription(_meas.ParentChannel.QuantityInfo.PhaseType, _meas.ParentChannel.QuantityInfo.PhaseNumber); }
        }

        [GlobalizedCategory("QuantityInfo")]
        public string IntervalType
        {
            get { return Localization.GetIntervalType(_meas.IntervalType); }
        }

        [GlobalizedCategory("ActualData")]
        public float[] ActualData
        {
            get {
                return _meas.AsArray;
            }
            set
            {
                // A null array or one whose length differs from the current data is ignored
                // without error, and nothing is written.
                if (value != null)
                {
                    if (value.Length == _meas.AsArray.Length)
                    {
                        for (int i = 0; i < value.Length; i++)
                        {
                            _meas.AsArray[i] = value[i];
                        }

                        // update the calculated features
                        _meas.CalculateFeatureValues();

                        // Sent only after every value is copied and the features are recalculated,
                        // so the record is notified once per full update.
                        _meas.ParentChannel.ParentRecord.ParentPQDataSingleRecord.UpdateNotification();
                    }
                }
            }
        }

        public override bool IsValidData()
        {
            return _meas != null;
        }
    }
}
