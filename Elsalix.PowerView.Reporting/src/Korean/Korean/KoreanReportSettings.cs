/*
 * Holds the transformer settings for a Korean report as change-notifying properties. A property
 * grid can show them under a category and display names that the custom attributes look up in the
 * Korean resources.
 */
using System.ComponentModel;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Reporting.Korean.Resources;

namespace Elsalix.PowerView.Reporting.Korean.Korean
{
    public class KoreanReportSettings : NotifyPropertyChangedBase
    {
        private string _transformerName;
        private double _transformerCapacity;
        private StatisticalMethod _statisticalMethod;

        /// <summary>
        /// Assigns through the property rather than the field, so a change notification is raised
        /// during construction as well.
        /// </summary>
        public KoreanReportSettings()
        {
            // default
           StatisticalMethod = StatisticalMethod.JobRegulatory;
        }

        /// <summary>
        /// RefreshProperties.All makes a property grid re-read every property after this one is
        /// edited.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [CustomCategory("trafo")]
        [CustomDisplayName("TrafoName")]
        public string TransformerName
        {
            get { return _transformerName; }
            // The notification is raised on every assignment, even when the new value equals the
            // old one.
            set { _transformerName = value; OnPropertyChanged("TransformerName"); }
        }

        [RefreshProperties(RefreshProperties.All)]
        [CustomCategory("trafo")]
        [CustomDisplayName("TrafoCap")]
        public double TransformerCapacity
        {
            get { return _transformerCapacity; }
            set { _transformerCapacity = value; OnPropertyChanged("TransformerCapacity"); }
        }

        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(EnumTypeConverter))]
        [CustomCategory("trafo")]
        [CustomDisplayName("StatisticalMethod")]
        public StatisticalMethod StatisticalMethod
        {
            get { return _statisticalMethod; }
            set { _statisticalMethod = value;  OnPropertyChanged("StatisticalMethod"); }
        }
    }
}
