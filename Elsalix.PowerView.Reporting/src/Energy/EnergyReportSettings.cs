/*
 * Holds the user-editable settings for the energy report and exposes them to a property grid, with
 * categories and display names looked up in the EnergyResources resource table. The two attribute
 * classes take a resource key and resolve it under the current thread culture, giving an empty
 * string when the key is missing. Each grid-visible setter stores the value and raises
 * OnPropertyChanged, whether or not the value changed.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using System.ComponentModel;
using System.Drawing;
using Elsalix.PowerView.Presentation.Contacts;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Energy.Resources;

namespace Elsalix.PowerView.Reporting.Energy
{
    /// <summary>
    /// Category attribute whose text is a key into EnergyResources rather than literal text.
    /// </summary>
    public class CustomCategoryAttribute : CategoryAttribute
    {
        private readonly string _displayName;

        public CustomCategoryAttribute(string displayName) : base(displayName)
        {
            _displayName = displayName;
        }

        /// <summary>
        /// The value argument is ignored, and the lookup always uses the key given to the
        /// constructor.
        /// </summary>
        protected override string GetLocalizedString(string value)
        {
            return EnergyResources.ResourceManager.GetString(_displayName, System.Threading.Thread.CurrentThread.CurrentCulture) ?? "";
        }
    }

    /// <summary>
    /// Display-name counterpart of CustomCategoryAttribute, using the same key lookup.
    /// </summary>
    public class CustomDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly string _displayName;

        public CustomDisplayNameAttribute(string displayName) : base(displayName)
        {
            _displayName = displayName;
        }

        /// <summary>
        /// Resolved on each read, so the text follows the culture current at that moment.
        /// </summary>
        public override string DisplayName => EnergyResources.ResourceManager.GetString(_displayName, System.Threading.Thread.CurrentThread.CurrentCulture) ?? "";
    }

    public class EnergyReportSettings : NotifyPropertyChangedBase, IContactsLogos, IContacts, ISupportStartWeekDay
    {
        private Image _companyLogo;
        private Image _clientLogo;
        private bool _includeEnergyDemandReport;
        private EnergyDirection _energyDirection;

        /// <summary>
        /// RefreshProperties.All makes a property grid re-read every property after this one
        /// changes.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("CompanyLogo")]
        [ReadOnly(false)]
        public Image CompanyLogo
        {
            get => _companyLogo;
            set
            {
                _companyLogo = value;
                OnPropertyChanged(nameof(CompanyLogo));
            }
        }

        [RefreshProperties(RefreshProperties.All)]
        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("ClientLogo")]
        [ReadOnly(false)]
        public Image ClientLogo
        {
            get => _clientLogo;
            set
            {
                _clientLogo = value;
                OnPropertyChanged(nameof(ClientLogo));
            }
        }

        [RefreshProperties(RefreshProperties.All)]
        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("IncludeEnergyDemandReport")]
        public bool IncludeEnergyDemandReport
        {
            get => _includeEnergyDemandReport;
            set
            {
                _includeEnergyDemandReport = value;
                OnPropertyChanged(nameof(IncludeEnergyDemandReport));
            }
        }
        /// <summary>
        /// Defaults to FirstWeekDay until the user picks another start day.
        /// </summary>
        private LocalizedStartDay _startDay = LocalizedStartDay.FirstWeekDay;

        [RefreshProperties(RefreshProperties.All)]
        [CustomCategory("General")]
        [CustomDisplayName("StartDay")]
        [Browsable(true)]
        public LocalizedStartDay StartDay
        {
            get => _startDay;
            set
            {
                _startDay = value;
                OnPropertyChanged(nameof(StartDay));
            }
        }

        /// <summary>
        /// Converts the stored LocalizedStartDay into V3.Common.Mean.StartDay by delegating to its
        /// GetStartDay.
        /// </summary>
        public V3.Common.Mean.StartDay GetStartDay()
        {
            return _startDay.GetStartDay();
        }


        [RefreshProperties(RefreshProperties.All)]
        [CustomCategory("General")]
        [CustomDisplayName("EnergyDirection")]
        [Browsable(true)]
        public EnergyDirection EnergyDirection
        {
            get => _energyDirection;
            set
            {
                _energyDirection = value;
                OnPropertyChanged(nameof(EnergyDirection));
            }
        }

        /// <summary>
        /// Client and Company are hidden from the grid and, unlike the properties above, are plain
        /// auto-properties that raise no change notification.
        /// </summary>
        [Browsable(false)]
        public Contact Client { get; set; }

        [Browsable(false)]
        public Contact Company { get; set; }
    }
}
