using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Common.Rss;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer {
    [Serializable]
    public class EnvironmentOptions {

        #region Data definitions

        /// <summary>
        /// Defaults to the culture of the thread that constructs the object, so a fresh instance
        /// follows the machine's culture until a saved value replaces it.
        /// </summary>
        private string _culture = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
        /// <summary>
        /// Read-only reference: callers change the recent-file list in place through RecentFiles,
        /// since the list itself is never replaced.
        /// </summary>
        private readonly List<string> _recentFiles = new List<string>();
        private int _numberOfRecordsPerPage = 30;
        private RssChannel _rssFeed = RssChannel.Empty;
        private LastKnownSoftwareVersion _swVersionNotification = LastKnownSoftwareVersion.Empty;
        private bool _allowFwVersionNotification = true;
        private RssChannel _rssSocial = RssChannel.Empty;
        private bool _fetchRssFeedOnStartup = true;
        private bool _overrideRssUrl = false;
        private string _rssUrl = null;
        private string _lastOpenDialogPath = null;
        private Family _defaultFamily = Family.Unknown;

        #endregion

        #region Public members

        /// <summary>
        /// Gets or sets the culture - a text representation of the selected application culture
        /// </summary>
        /// <value>The culture.</value>
        public string Culture {
            get { return _culture; }
            set { _culture = value; }
        }

        /// <summary>
        /// Occurs when [data changed].
        /// </summary>
        public event EventHandler<DataChangedEventArgs> DataChanged;

        /// <summary>
        /// Called when [data changed].
        /// </summary>
        /// <param name="e">The <see cref="DataChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnDataChanged(DataChangedEventArgs e) {
            // A handler that throws is logged and swallowed, so a faulty subscriber cannot make a
            // property setter fail or leave it half applied.
            try {
                if (DataChanged != null) {
                    DataChanged(this, e);
                }
            }
            catch (Exception ex) {
                Common.Log.WriteException(this, "DataChanged", ex);
            }
        }

        /// <summary>
        /// Gets the recent files.
        /// </summary>
        /// <value>The recent files.</value>
        public List<string> RecentFiles {
            get { return _recentFiles; }
        }

        /// <summary>
        /// Gets or sets the number of records per page - used for left view / event list
        /// </summary>
        /// <value>The number of rec per page.</value>
        public int NumberOfRecPerPage {
            get { return _numberOfRecordsPerPage; }
            set { _numberOfRecordsPerPage = value; }
        }

        /// <summary>
        /// Gets or sets the RSS feed.
        /// </summary>
        /// <value>The RSS feed.</value>
        public RssChannel RssFeed {
            get { return _rssFeed; }
            set { 
                // Raises DataChanged on every assignment, even when the same channel is assigned
                // again.
                _rssFeed = value;
                OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.None, "RssFeed"));
            }
        }

        /// <summary>
        /// Gets or sets the software version notification data
        /// </summary>
        /// <value>The sw version notification.</value>
        public LastKnownSoftwareVersion SwVersionNotification {
            get { return _swVersionNotification; }
            set {
                _swVersionNotification = value;
                OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.None, "SwVersionNotification"));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether allow FW version notification.
        /// </summary>
        /// <value><c>true</c> if allow FW version notification; otherwise, <c>false</c>.</value>
        public bool AllowFwVersionNotification {
            get { return _allowFwVersionNotification; }
            set {
                _allowFwVersionNotification = value;
                // The reported name is "FwVersionNotification", not the property name, so handlers
                // that match on the name must use this string.
                OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.None, "FwVersionNotification"));
            }
        }

        /// <summary>
        /// Gets or sets the RSS social media feed.
        /// </summary>
        /// <value>The RSS feed.</value>
        public RssChannel RssSocial {
            get { return _rssSocial; }
            set {
                _rssSocial = value;
                OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.None, "RssSocial"));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether override RSS URL
        /// </summary>
        /// <value><c>true</c> if override RSS URL; otherwise, <c>false</c>.</value>
        public bool OverrideRssUrl {
            // OverrideRssUrl, FetchRssFeedOnStartup, RssUrl, LastOpenDialogPath, Culture and
            // NumberOfRecPerPage raise no DataChanged; listeners are not told when these change.
            get {
                return _overrideRssUrl;
            }
            set {
                _overrideRssUrl = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [fetch RSS feed on startup]
        /// </summary>
        /// <value><c>true</c> if [fetch RSS feed on startup]; otherwise, <c>false</c>.</value>
        public bool FetchRssFeedOnStartup {
            get {
                return _fetchRssFeedOnStartup;
            }
            set {
                _fetchRssFeedOnStartup = value;
            }
        }

        /// <summary>
        /// Gets or sets the RSS URL
        /// </summary>
        /// <value>The RSS URL.</value>
        public string RssUrl {
            get {
                return _rssUrl;
            }

            set {
                _rssUrl = value;
            }
        }

        /// <summary>
        /// Gets or sets the last open dialog path.
        /// </summary>
        public string LastOpenDialogPath {
            get {
                return _lastOpenDialogPath;
            }

            set {
                _lastOpenDialogPath = value;
            }
        }

        /// <summary>
        /// Gets or sets the default family.
        /// </summary>
        public Family DefaultFamily {
            get {
                return _defaultFamily;
            }

            set {
                // Only a real change raises the event, and it carries MustRefreshEnvironment, so
                // assigning the current family again triggers no refresh.
                if (this._defaultFamily != value) {
                    _defaultFamily = value;
                    this.OnDataChanged(new DataChangedEventArgs(ChangedDataImpact.MustRefreshEnvironment, "DefaultFamily"));
                }
            }
        }
        #endregion
    }
}
