/*
 * Holds the display state of one record in a record list: file names from a presenter, time
 * bounds, size, type and range text, selection and download progress. Progress, speed and
 * remaining time come from a private DownloadProgressTracker. UpdateProgress feeds that tracker
 * and raises change notices for the three values, and SetProviderState switches its speed
 * measurement on or off. Setting StartTime or EndTime also resets the matching download bound, so
 * a narrower download bound must be set afterwards. For triggered records, the range text is
 * rebuilt from the download bounds on each read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common.Interfaces;

namespace Elsalix.PowerView.Analyzer.WindowsForms
{
    internal class RecordEntry : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Created and owned by this entry, and driven only through UpdateProgress, Stop and
        /// provider state changes.
        /// </summary>
        private readonly DownloadProgressTracker _downloadProgressTracker;
        private readonly IFileNamePresenter _fileNamePresenter;
        private ProviderState _providerState;
        private DateTime _startTimeDownload;
        private DateTime _endTimeDownload;

        public event EventHandler RecordChecked;

        /// <summary>
        /// The setter notifies the tracker on every assignment, even when the state is unchanged.
        /// </summary>
        private ProviderState ProviderState
        {
            get { return _providerState; }
            set
            {
                _providerState = value;
                OnProviderStateChanged();
            }
        }

        private void OnProviderStateChanged()
        {
            // Speed is measured only while records download. Any other state switches it off.
            if (_providerState == ProviderState.RecordsDownloadInProgress)
            {
                _downloadProgressTracker.EnableDownloadSpeed();
            }
            else
            {
                _downloadProgressTracker.DisableDownloadSpeed();
            }
        }

        /// <summary>
        /// Formats the range text of triggered records from the download bounds.
        /// </summary>
        public readonly RangeControlRangeText _ranger = new RangeControlRangeText();

        private bool _selected;
        /// <summary>
        /// Range text shown until Range is set or a triggered record computes its own.
        /// </summary>
        private string _range = Localization.GetString("QTypeSymbolNone");
        private RecordSubType _recordSubType;
        private string _recordTypeString;
        private DateTime _startTime;
        private DateTime _endTime;
        private ISiteNodeInfo _siteNode;


        public RecordEntry(IFileNamePresenter fileNamePresenter)
        {
            _downloadProgressTracker = new DownloadProgressTracker();
            _fileNamePresenter = fileNamePresenter;
            // Assigning the field directly skips OnProviderStateChanged, so the tracker is not
            // told about this Idle state.
            _providerState = ProviderState.Idle;
        }

        public int EntryNo { get; set; }
        public Image Icon { get; set; }

        public string Name { get { return _fileNamePresenter.FileName; } }

        public string FullName { get { return _fileNamePresenter.FullFileName; } }

        public string Session { get { return _fileNamePresenter.VirtualPath; } }

        public DateTime StartTime
        {
            get { return _startTime; }
            // Also overwrites StartTimeDownload, so any download bound set earlier is lost.
            set
            {
                _startTime = value;
                _startTimeDownload = value;
            }
        }

        public DateTime EndTime
        {
            get { return _endTime; }
            // Also overwrites EndTimeDownload, in the same way StartTime resets StartTimeDownload.
            set
            {
                _endTime = value;
                _endTimeDownload = value;
            }
        }

        /// <summary>
        /// Can be narrowed independently of StartTime, and feeds the triggered record range text.
        /// </summary>
        public DateTime StartTimeDownload
        {
            get { return _startTimeDownload; }
            set { _startTimeDownload = value; }
        }

        public DateTime EndTimeDownload
        {
            get { return _endTimeDownload; }
            set { _endTimeDownload = value; }
        }

        public int StartIndex { get; set; }
        public int EndIndex { get; set; }
        public int Interval { get; set; }
        public long ByteSize { get; set; }
        public string FileSize { get { return Localization.GetValueWithUnitScaled(ByteSize, Unit.Bytes); } }
        public string StepInfo { get; set; }

        public bool Selected
        {
            get { return _selected; }
            // Raises RecordChecked on every assignment, including when the value is unchanged. No
            // PropertyChanged notice is raised.
            set
            {
                _selected = value;
                OnRecordChecked();
            }
        }

        public ISiteNodeInfo SiteInfo { get; set; }

        public string Range
        {
            get
            {
                // For triggered records, the stored text is replaced on each read, so a value
                // given to the setter does not survive the next read.
                if (_recordSubType == RecordSubType.Triggered)
                {
                    _range = _ranger.GetText(StartTimeDownload, EndTimeDownload);
                }

                return _range;
            }
            set
            {
                _range = value;
                OnPropertyChanged("Range");
            }
        }

        public string DownloadSpeed
        {
            get { return _downloadProgressTracker.DownloadSpeed; }
        }

        public string ActualTimeRemaining
        {
            get
            {
                return GetTimeRemaining();
            }
        }

        /// <summary>
        /// An Idle or AnalyzeError state shows "---". An estimate above 9 days, for example 10
        /// days, shows the calculating text instead of a duration. Any other estimate is shown as
        /// an approximate duration.
        /// </summary>
        private string GetTimeRemaining()
        {
            if (_providerState == ProviderState.Idle || _providerState == ProviderState.AnalyzeError)
            {
                return "---";
            }

            if (_downloadProgressTracker.ActualTimeRemaining.TotalDays > 9)
            {
                return Localization.GetString("CalculatingTimeRemaining");
            }

            return Localization.GetApproximateDuration(_downloadProgressTracker.ActualTimeRemaining);
        }

        public double Progress { get { return _downloadProgressTracker.Progress; } }

        private static class RecordSubTypeToString
        {
            /// <summary>
            /// The resource key is built from the enum member name, so Triggered looks up
            /// "RecordSubTypeTriggered".
            /// </summary>
            public static string GetString(RecordSubType type)
            {
                return Localization.GetString("RecordSubType" + type);
            }
        }

        public RecordSubType RecordType
        {
            get { return _recordSubType; }
            // Caches the localized type text for RecordTypeString. No change notice is raised for
            // either property.
            set
            {
                _recordSubType = value;
                _recordTypeString = RecordSubTypeToString.GetString(_recordSubType);

                if (_recordSubType == RecordSubType.Triggered)
                {
                    _range = Localization.GetString("Default");
                }
            }
        }

        /// <summary>
        /// Null until RecordType is first assigned.
        /// </summary>
        public string RecordTypeString { get { return _recordTypeString; } }

        public string Guid { get; set; }

        public ISiteNodeInfo SiteNode
        {
            get
            {
                return _siteNode;
            }
            set
            {
                _siteNode = value;
                OnPropertyChanged("SiteNode");
            }
        }

        public void UpdateProgress(ProgressData progressData)
        {
            // The tracker is updated first so that handlers of the notices below read the new
            // values.
            _downloadProgressTracker.UpdateProgress(progressData);
            OnPropertyChanged("Progress");
            OnPropertyChanged("DownloadSpeed");
            OnPropertyChanged("ActualTimeRemaining");
        }

        public void Stop()
        {
            _downloadProgressTracker.Stop();
        }

        protected virtual void OnRecordChecked()
        {
            RecordChecked?.Invoke(this, EventArgs.Empty);
        }

        public void SetProviderState(ProviderState eProviderState)
        {
            // Goes through the property so the tracker's speed measurement follows the new state.
            ProviderState = eProviderState;
        }
    }
}
