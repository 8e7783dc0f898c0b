/*
 * Adds clamp conversion constants to a current channel's property sheet. The constructor looks up
 * the clamp once, by the channel's phase number, following the chain from the channel to its
 * record's actual settings. Every getter then formats from that cached clamp, or shows the
 * not-available text when the lookup found none.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.PQProperties
{
    /// <summary>
    /// Property sheet of a current channel: the channel's properties and the clamp that measured
    /// it (the record settings' clamp of the channel's phase). Without a clamp the clamp
    /// properties show the not-available text.
    /// </summary>
    public class CurrentChannelProperties : ChannelProperties
    {
        private readonly PQClampData _clampData;

        public CurrentChannelProperties(object wave) : base(wave)
        {
            // A null link anywhere in the chain, including chan itself, leaves _clampData null
            // instead of throwing. The lookup runs only here, so later changes to the record's
            // settings are not reflected.
            _clampData = chan?.ParentRecord?.ParentPQDataSingleRecord?.PQRecordProperties?.ActualSettingsUsed?
                .GetClampDataByPhaseNumber(chan.QuantityInfo.PhaseNumber);
        }

        [GlobalizedCategory("ConversionConstants")]
        public string ClampType
        {
            get { return _clampData != null ? Localization.GetClampData(_clampData) : Localization.NotAvailable; }
        }

        [GlobalizedCategory("ConversionConstants")]
        public string ClampConversionRatio
        {
            get { return Format(c => c.ClampRatio); }
        }

        [GlobalizedCategory("ConversionConstants")]
        public string BasePrimary
        {
            get { return Format(c => c.BasePrimary); }
        }

        [GlobalizedCategory("ConversionConstants")]
        public string PrimaryMultiplier
        {
            get { return Format(c => c.PrimaryMultiplier); }
        }

        [GlobalizedCategory("ConversionConstants")]
        public string Secondary
        {
            get { return Format(c => c.Secondary); }
        }

        [GlobalizedCategory("ConversionConstants")]
        public string SensitivityRangeInPercent
        {
            get { return Format(c => c.SensitivityRangeInPercent); }
        }

        /// <summary>
        /// Shared by the numeric getters: the selector picks one double from the clamp, and
        /// double.ToString formats it under the current culture, so 0.5 can show as "0,5".
        /// </summary>
        private string Format(System.Func<PQClampData, double> value)
        {
            return _clampData != null ? value(_clampData).ToString() : Localization.NotAvailable;
        }
    }
}
