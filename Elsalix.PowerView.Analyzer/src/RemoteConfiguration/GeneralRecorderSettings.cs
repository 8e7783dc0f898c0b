/*
 * Builds the choice lists for a general recorder's settings screen. Profile choices depend on the
 * dealer passed to the constructor, and interval choices depend on the chosen profile. Duration
 * choices come entirely from the injected record-items source, which is given the current value
 * and profile. Each list is a new list of ComboboxItem pairs, each pairing display text with a
 * stored value.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.RecordInfo;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    internal class GeneralRecorderSettings : IGeneralRecorderSettings
    {
        /// <summary>
        /// Decides which extra profiles GetProfileItems offers; it is compared by equality against
        /// single dealer values only.
        /// </summary>
        private readonly Dealer _dealer;
        private readonly IRecordItems _durationItems;

        public GeneralRecorderSettings(IRecordItems durationItems, Dealer dealer)
        {
            _dealer = dealer;
            _durationItems = durationItems;
        }

        /// <summary>
        /// Order is fixed: Standard, then Power, Harmonics, then the two monitor modes. For
        /// example, SmartPowerAnalyzer3000 gives Standard, Harmonics, TDDMonitorMode,
        /// RMSMonitorMode, while a dealer matching neither check gets only Standard and Harmonics.
        /// </summary>
        public IEnumerable<object> GetProfileItems()
        {
            var powerMasterProfileDescriptionProvider = new PowerMasterProfileDescriptionProvider();

            IList<ComboboxItem> items = new List<ComboboxItem>();
            items.Add(new ComboboxItem(powerMasterProfileDescriptionProvider.GetDescription(ProfileEnum.Standard), ProfileEnum.Standard));
            if (_dealer == Dealer.SmartPowerAnalyzer)
            {
                items.Add(new ComboboxItem(powerMasterProfileDescriptionProvider.GetDescription(ProfileEnum.Power), ProfileEnum.Power));
            }
            items.Add(new ComboboxItem(powerMasterProfileDescriptionProvider.GetDescription(ProfileEnum.Harmonics), ProfileEnum.Harmonics));
            if (_dealer == Dealer.SmartPowerAnalyzer3000)
            {
                items.Add(new ComboboxItem(powerMasterProfileDescriptionProvider.GetDescription(ProfileEnum.TDDMonitorMode), ProfileEnum.TDDMonitorMode));
                items.Add(new ComboboxItem(powerMasterProfileDescriptionProvider.GetDescription(ProfileEnum.RMSMonitorMode), ProfileEnum.RMSMonitorMode));
            }
            return items;
        }

        /// <summary>
        /// The two monitor-mode profiles get just two minute-based choices. Every other profile
        /// gets four cycle counts followed by eight minute-based choices.
        /// </summary>
        public IEnumerable<object> GetIntervalItems(ProfileEnum profile)
        {
            IList<ComboboxItem> items = new List<ComboboxItem>();
            if (profile == ProfileEnum.TDDMonitorMode || profile == ProfileEnum.RMSMonitorMode)
            {
                items.AddRange(new []
                    {
                        new ComboboxItem("1 " + Localization.GetUnit(Unit.Minutes), TimeSpanUtil.ConvertMinutesToSeconds(1)),
                        new ComboboxItem("10 " + Localization.GetUnit(Unit.Minutes), TimeSpanUtil.ConvertMinutesToSeconds(10))
                    });
            }
            else
            {
                items.AddRange(new []
                {
                    new ComboboxItem("1 " + Localization.GetUnit(Unit.Cycles), 1),
                    new ComboboxItem("3 " + Localization.GetUnit(Unit.Cycles), 3),
                    new ComboboxItem("5 " + Localization.GetUnit(Unit.Cycles), 5),
                    new ComboboxItem("10 " + Localization.GetUnit(Unit.Cycles), 10),
                    new ComboboxItem("1 " + Localization.GetUnit(Unit.Minutes), TimeSpanUtil.ConvertMinutesToSeconds(1)),
                    new ComboboxItem("2 " + Localization.GetUnit(Unit.Minutes), TimeSpanUtil.ConvertMinutesToSeconds(2)),
                    new ComboboxItem("5 " + Localization.GetUnit(Unit.Minutes), TimeSpanUtil.ConvertMinutesToSeconds(5)),
                    new ComboboxItem("10 " + Localization.GetUnit(Unit.Minutes), TimeSpanUtil.ConvertMinutesToSeconds(10)),
                    new ComboboxItem("15 " + Localization.GetUnit(Unit.Minutes), TimeSpanUtil.ConvertMinutesToSeconds(15)),
                    new ComboboxItem("30 " + Localization.GetUnit(Unit.Minutes), TimeSpanUtil.ConvertMinutesToSeconds(30)),
                    new ComboboxItem("60 " + Localization.GetUnit(Unit.Minutes), TimeSpanUtil.ConvertMinutesToSeconds(60)),
                    new ComboboxItem("120 " + Localization.GetUnit(Unit.Minutes), TimeSpanUtil.ConvertMinutesToSeconds(120))
                });
            }
            return items;
        }

        /// <summary>
        /// Adds no filtering of its own; the result is exactly what the injected items return.
        /// </summary>
        public IEnumerable<object> GetDurationItems(int value, ProfileEnum profile)
        {
            return _durationItems.GetItems(value, profile);
        }
    }
}
