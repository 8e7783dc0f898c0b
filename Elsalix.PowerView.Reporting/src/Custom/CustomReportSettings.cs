/*
 * Holds the user-editable settings of the custom report, exposed to a property grid through
 * attributes. Browsable(false) hides the export filter, the contacts and the interval flag from
 * the grid. The custom category and display-name attributes localize the visible entries from
 * resource keys. Setters raise property-changed notifications, either through the base class Set
 * helper or by assigning the field and calling OnPropertyChanged directly. The report generator
 * reads ExportFilter to choose measurement groups and passes ShowEnergyAsCumulative to page
 * generation.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.Contacts;
using Elsalix.PowerView.Presentation.Export;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Custom.Resources;

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

namespace Elsalix.PowerView.Reporting.Custom
{
    public class CustomReportSettings
        : NotifyPropertyChangedBase
        , IContactsLogos
        , IContacts
        , Common.Interfaces.IReportInterval
    {
        #region Private Members
        /// <summary>
        /// Events are included by default; the other flags start false.
        /// </summary>
        private bool _includeEvents = true;

        private Image _clientLogo, _companyLogo;
       
        private DateTime _actualStartTime, _actualStopTime;
        /// <summary>
        /// Must be assigned before report generation, because the generator reads its
        /// ListOfFilterElements without a null check.
        /// </summary>
        private Presentation.Export.ExportFilter _exportFilter;
        private bool _showEnergyAsCumulative;
        #endregion

        #region IContactsLogos Implementation
        /// <summary>
        /// Hidden from the property grid, so it is not edited there, although changes still notify.
        /// </summary>
        [Browsable(false)]
        public Presentation.Export.ExportFilter ExportFilter 
        {
            get
            {
                return _exportFilter;
            }
            set
            {
                Set(ref _exportFilter, value, nameof(ExportFilter));
            }
        }
        /// <summary>
        /// RefreshProperties.All makes the grid re-query every property after a change. The
        /// category and display-name arguments are resource keys, resolved by the custom
        /// attributes.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [CustomCategory(nameof(CustomReportResources.General))]
        [Browsable( true )]
        [CustomDisplayName(nameof(CustomReportResources.CompanyLogo))]
        [System.ComponentModel.ReadOnly( false )]
        public Image CompanyLogo
        {
            get
            {
                return _companyLogo;
            }
            set
            {
                Set( ref _companyLogo, value, nameof( CompanyLogo ) );
            }
        }

        [RefreshProperties(RefreshProperties.All)]
        [CustomCategory(nameof(CustomReportResources.General))]
        [Browsable( true )]
        [CustomDisplayName(nameof(CustomReportResources.ClientLogo))]
        [System.ComponentModel.ReadOnly( false )]
        public Image ClientLogo
        {
            get
            {
                return _clientLogo;
            }
            set
            {
                Set( ref _clientLogo, value, nameof( ClientLogo ) );
            }
        }
        /// <summary>
        /// Plain auto-properties, unlike the logos, so assigning a contact raises no change
        /// notification.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.ReadOnly(false)]
        public Contact Company { get; set; }

        [Browsable(false)]
        [System.ComponentModel.ReadOnly(false)]
        public Contact Client { get; set; }
        #endregion

        #region Report Settings

        
        [CustomCategory(nameof(CustomReportResources.General))]
        [Browsable( true )]
        [CustomDisplayName(nameof(CustomReportResources.Start))]
        [System.ComponentModel.RefreshProperties( RefreshProperties.All )]
        [System.ComponentModel.ReadOnly( false )]
        public DateTime ActualStartTime {
            get { 
                return _actualStartTime; 
            } 
            // Assigns and notifies on every set, even when the value is unchanged. Nothing here
            // checks the start against the stop time.
            set { 
                _actualStartTime = value; 
                OnPropertyChanged(nameof(ActualStartTime));
            } 
        }

        [CustomCategory(nameof(CustomReportResources.General))]
        [Browsable( true )]
        [CustomDisplayName(nameof(CustomReportResources.Stop))]
        [System.ComponentModel.RefreshProperties( RefreshProperties.All )]
        [System.ComponentModel.ReadOnly( false )]
        public DateTime ActualStopTime {
            get { 
                return _actualStopTime; 
            } 
            // Same pattern as the start time; a stop earlier than the start is accepted here.
            set { 
                _actualStopTime = value; 
                OnPropertyChanged(nameof(ActualStopTime)); 
            } 
        }


        [CustomCategory(nameof(CustomReportResources.General))]
        [Browsable( true )]
        [CustomDisplayName(nameof(CustomReportResources.IncludeEvents))]
        [System.ComponentModel.RefreshProperties( RefreshProperties.All )]
        [System.ComponentModel.ReadOnly( false )]
        public bool IncludeEvents {
            get { 
                return _includeEvents; 
            }
            set {
                _includeEvents = value;
                OnPropertyChanged(nameof(IncludeEvents));
            }
        }

        /// <summary>
        /// Passed to both the main page and every measurement page generator.
        /// </summary>
        [CustomCategory(nameof(CustomReportResources.General))]
        [Browsable(true)]
        [CustomDisplayName(nameof(CustomReportResources.ShowEnergyAsCumulative))]
        [System.ComponentModel.RefreshProperties(RefreshProperties.All)]
        [System.ComponentModel.ReadOnly(false)]
        public bool ShowEnergyAsCumulative
        {
            get
            {
                return _showEnergyAsCumulative;
            }
            set
            {
                _showEnergyAsCumulative = value;
                OnPropertyChanged(nameof(ShowEnergyAsCumulative));
            }
        }

        /// <summary>
        /// Always true and hidden; it is part of the report-interval interface and cannot be
        /// switched off by the user.
        /// </summary>
        [Browsable(false)]
        public bool IsReportIntervalEnabled => true;
        #endregion
    }
}
