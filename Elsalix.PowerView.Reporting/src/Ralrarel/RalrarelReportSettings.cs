/*
 * Holds the user inputs for the grid-connection report and raises change notifications as they are
 * edited. The constructor sets defaults and then subscribes to changes of VoltageLevel and Pmax.
 * On each change it keeps Pmax at 150 or above, ties large Pmax to medium voltage and recomputes
 * the read-only ReactivePowerCharacteristics from the pair. The report generator reads
 * EnergyDirection, the time range and ReactivePowerCharacteristics.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Reactive.Linq;
using Elsalix.PowerView.Presentation.Contacts;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Ralrarel.Characteristics;
using Elsalix.PowerView.Reporting.Ralrarel.Resources;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Reporting.Ralrarel
{
    /// <summary>
    /// Settings for the grid-connection report; shown in a property grid whose labels come from
    /// RalrarelFormResources through the Custom* attributes.
    /// </summary>
    public class RalrarelReportSettings : NotifyReportSettingsBase, IContactsLogos, IContacts, IReportInterval
    {
        /// <summary>
        /// Supplies the reactive power characteristics for each Pmax and voltage level pair in the
        /// change handler.
        /// </summary>
        private readonly IReactivePowerCharacteristicsProvider _reactivePowerCharacteristicsProvider;

        private Image _companyLogo;
        private Image _clientLogo;
        private DateTime _actualStartTime;
        private DateTime _actualStopTime;
        private EnergyDirection _energyDirection;
        private float _pmax;
        private float _ucg;

        private VoltageLevel _voltageLevel;
        private ReactivePowerCharacteristics _reactivePowerCharacteristics;

        public RalrarelReportSettings(float nominalVoltage, IReactivePowerCharacteristicsProvider reactivePowerCharacteristicsProvider)
        {
            _reactivePowerCharacteristicsProvider = reactivePowerCharacteristicsProvider;
            // Defaults are set before the subscription below exists, so these assignments do not
            // run the clamping rules.
            VoltageLevel = VoltageLevel.LowVoltage;  
            Pmax = 150f;
            Ucg = nominalVoltage;
            EnergyDirection = EnergyDirection.Generated;

            Observable.Merge(
                this.OnPropertyChanged(x => x.VoltageLevel),
                this.OnPropertyChanged(x => x.Pmax))
                .Subscribe(x =>
                {
                    // Any Pmax below 150 is raised to 150.
                    if (x.Pmax < 150)
                    {
                        x.Pmax = 150;
                    }

                    // At low voltage a Pmax of 5000 or more is rejected by resetting it, so
                    // entering 6000 while at LowVoltage leaves 150.
                    if (x.VoltageLevel == VoltageLevel.LowVoltage && x.Pmax >= 5000)
                    {
                        x.Pmax = 150;
                    }

                    // Reached with Pmax of 5000 or more only when the level is not low voltage,
                    // and then forces MediumVoltage.
                    if (x.Pmax >= 5000)
                    {
                        x.VoltageLevel = VoltageLevel.MediumVoltage;
                    }

                    // Pmax is multiplied by 1000 before the lookup, so the default 150 is passed
                    // as 150000.
                    ReactivePowerCharacteristics = _reactivePowerCharacteristicsProvider.GetSpecificTester(x.Pmax * 1000, x.VoltageLevel);
                });
        }

        /// <summary>
        /// RefreshProperties.All makes a property grid requery every property after an edit, so
        /// values changed by the handler appear at once.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("CompanyLogo")]
        [ReadOnly(false)]
        public Image CompanyLogo
        {
            get => _companyLogo;
            set => Set(ref _companyLogo, value);
        }

        [RefreshProperties(RefreshProperties.All)]
        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("ClientLogo")]
        [ReadOnly(false)]
        public Image ClientLogo
        {
            get => _clientLogo;
            set => Set(ref _clientLogo, value);
        }

        /// <summary>
        /// Company and Client are hidden from the grid and, as auto-properties, raise no change
        /// notification.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(false)]
        public Contact Company { get; set; }

        [Browsable(false)]
        [ReadOnly(false)]
        public Contact Client { get;  set; }

        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("Start")]
        [RefreshProperties(RefreshProperties.All)]
        [ReadOnly(false)]
        public DateTime ActualStartTime
        {
            get =>_actualStartTime;
            set => Set(ref _actualStartTime, value);
        }

        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("Stop")]
        [RefreshProperties(RefreshProperties.All)]
        [ReadOnly(false)]
        public DateTime ActualStopTime
        {
            get =>_actualStopTime;
            set => Set(ref _actualStopTime, value);
        }

        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("EnergyDirection")]
        [RefreshProperties(RefreshProperties.All)]
        [ReadOnly(false)]
        public EnergyDirection EnergyDirection
        {
            get => _energyDirection;
            set => Set(ref _energyDirection, value);
        }

        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("PMaxKiloWatts")]
        [RefreshProperties(RefreshProperties.All)]
        [ReadOnly(false)]
        public float Pmax
        {
            get => _pmax;
            set => Set(ref _pmax, value);
        }

        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("UCgVolts")]
        [RefreshProperties(RefreshProperties.All)]
        [ReadOnly(false)]
        public float Ucg
        {
            get => _ucg;
            // Assigns directly and raises the notification on every set instead of going through
            // Set.
            set
            {
                _ucg = value;
                OnPropertyChanged(nameof(Ucg));
            }
        }
        
        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("ConnectionVoltageLevel")]
        [RefreshProperties(RefreshProperties.All)]
        [ReadOnly(false)]
        public VoltageLevel VoltageLevel
        {
            get => _voltageLevel;
            set => Set(ref _voltageLevel, value);
        }

        /// <summary>
        /// Shown read-only in the grid; its value is set by the change handler in the constructor.
        /// </summary>
        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("ReactivePowerCharacteristics")]
        [RefreshProperties(RefreshProperties.All)]
        [ReadOnly(true)]
        public ReactivePowerCharacteristics ReactivePowerCharacteristics
        {
            get => _reactivePowerCharacteristics;
            set => Set(ref _reactivePowerCharacteristics, value);
        }

        /// <summary>
        /// Always true, so the report interval is always enabled for this report.
        /// </summary>
        [Browsable(false)]
        public bool IsReportIntervalEnabled => true;
    }
}
