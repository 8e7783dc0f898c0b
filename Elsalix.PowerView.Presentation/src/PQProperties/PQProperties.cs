/*
 * Wrap a channel, a sub-site and a view snapshot as objects whose properties a property grid can
 * show, grouped by the category names in GlobalizedCategory. Each constructor stores the wrapped
 * model object, and IsValidData reports whether one was supplied. Getters read the wrapped object
 * directly, so they depend on IsValidData being true. Sub-site setters write straight into the
 * model.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.PQProperties
{
    public class ChannelProperties : GlobalizedProperties
    {
        /// <summary>
        /// Stays null when the constructor argument is not a PQChannel.
        /// </summary>
        protected PQChannel chan;
        /// <summary>
        /// Taken from the first measurement only; null when the channel has no measurements.
        /// </summary>
        protected ConversionConstants conversionConstants;
        /// <summary>
        /// Filled only when the presentation option allows direct data modification, otherwise
        /// null.
        /// </summary>
        private List<MeasurementProperties> _actualMeasurementData;


        [GlobalizedCategory("BasicInfo")]
        public string ID
        {
            get { return chan.ID; }
        }

        [GlobalizedCategory("BasicInfo")]
        public string Name
        {
            get { return chan.Name; }
        }

        [GlobalizedCategory("QuantityInfo")]
        public bool IsSingleHarmonic
        {
            get { return chan.QuantityInfo.IsSingleHarmonic; }
        }

        [GlobalizedCategory("QuantityInfo")]
        public string QuantityType
        {
            // Localization turns the quantity enum into display text.
            get { return Localization.GetQuantityType(chan.QuantityInfo.QuantityType); }
        }

        [GlobalizedCategory("QuantityInfo")]
        public string QuantityCategory
        {
            get { return Localization.GetQuantityCategory(chan.QuantityInfo.QuantityCategory); }
        }

        [GlobalizedCategory("QuantityInfo")]
        public string PhaseType
        {
            get
            {
                // The phase number is passed together with the phase type so the text can name the
                // specific phase.
                return Localization.GetPhaseDescription(chan.QuantityInfo.PhaseType, chan.QuantityInfo.PhaseNumber);
            }
        }

        [GlobalizedCategory("ConversionConstants")]
        public string Gain
        {
            // When the channel has no measurements, this shows the localized not-available text
            // instead of a number; Offset and NoiseCorrection do the same.
            get { return (conversionConstants != null) ? conversionConstants.Gain.ToString() : Localization.NotAvailable; }
        }

        [GlobalizedCategory("ConversionConstants")]
        public string Offset
        {
            get { return (conversionConstants != null) ? conversionConstants.Offset.ToString() : Localization.NotAvailable; }
        }

        [GlobalizedCategory("ConversionConstants")]
        public string NoiseCorrection
        {
            get { return (conversionConstants != null) ? conversionConstants.NoiseCorrection.ToString() : Localization.NotAvailable; }
        }
        

        [GlobalizedCategory("ConversionConstants")]
        public List<MeasurementProperties> ActualMeasurementData
        {
            // Null unless direct modification was enabled at construction time.
            get { return _actualMeasurementData; }
        }

        /// <summary>
        /// Takes object so any selected item can be passed in; anything other than a PQChannel
        /// leaves every field null.
        /// </summary>
        public ChannelProperties(object wave)
        {
            var channel = wave as PQChannel;
            
            if (channel != null)
            {
                chan = channel;
                if (chan.PQMeasurements.Count > 0)
                    conversionConstants = chan.PQMeasurements[0].ConversionConstants;

                // One editable wrapper is built for each measurement, in the channel's order.
                if (PresentationOptions.AllowDirectDataModificationInPropertiesForm)
                {
                    _actualMeasurementData = new List<MeasurementProperties>();
                    foreach (var measurement in chan.PQMeasurements)
                    {
                        _actualMeasurementData.Add(new MeasurementProperties(measurement));
                    }
                }
                    
            }
        }

        public override bool IsValidData()
        {
            return (chan != null);
        }
    }

    public class SubSiteProperties : GlobalizedProperties
    {
        private PQSubSite pqSubSite;

        [GlobalizedCategory("BasicInfo")]
        public string ID
        {
            get { return pqSubSite.ID; }
        }

        [GlobalizedCategory("BasicInfo")]
        public string Name
        {
            get { return pqSubSite.Name; }
            // Edits made in the grid change the wrapped PQSubSite itself.
            set { pqSubSite.Name = value; }
        }

        [GlobalizedCategory("DetailedInfo")]
        public string Address
        {
            get { return pqSubSite.Address; }
            set { pqSubSite.Address = value; }
        }

        [GlobalizedCategory("DetailedInfo")]
        public string Location
        {
            get { return pqSubSite.Location; }
            set { pqSubSite.Location = value; }
        }

        [GlobalizedCategory("DetailedInfo")]
        public string Description
        {
            get { return pqSubSite.Description; }
            set { pqSubSite.Description = value; }
        }

        public SubSiteProperties(object pqSubSite)
        {
            // The is test is already false for null, so the null check adds nothing.
            if (pqSubSite != null && pqSubSite is PQSubSite)
            {
                this.pqSubSite = (PQSubSite) pqSubSite;
            }
        }

        public override bool IsValidData()
        {
            return (pqSubSite != null);
        }
    }


    public class ViewSnapshotProperties:GlobalizedProperties
    {
        private readonly ViewSnapshot _snap;
        /// <summary>
        /// No null check is made here; IsValidData reports a missing snapshot.
        /// </summary>
        public ViewSnapshotProperties(ViewSnapshot snap)
        {
            _snap = snap;
        }

        public string Name
        {
            get { return _snap.Name; }
        }

        public List<ViewInfo> Properties
        {
            get { return _snap.Views; }
        }

        public override bool IsValidData()
        {
            return _snap != null;
        }
    }
}
