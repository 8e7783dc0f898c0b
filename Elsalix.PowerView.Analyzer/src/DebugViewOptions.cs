/*
 * Serializable holder of debug-related settings, most of them plain backing fields. EnableLogging
 * also pushes its value to Log.DebuggingEnabled on every set. GetShallowCopy duplicates the values
 * without the DataChanged subscribers. None of the setters raise DataChanged: OnDataChanged is a
 * protected hook that logs handler exceptions instead of letting them propagate.
 */
using System;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer
{
    [Serializable]
    public class DebugViewOptions
    {
        #region Private members

        private bool _enableLogging;

        /// <summary>
        /// Defaults to true, while the other flags default to false and the scratch path to an
        /// empty string.
        /// </summary>
        private bool _downloadSingleBlockAlways = true;

        private bool _allowRemoteConfigDebugTerminal;

        private string _scratchFolderPath = String.Empty;
        
        private bool _showLcdSimulatorInSettings;

        #endregion

        #region Public properties

        public bool EnableLogging
        {
            get { return _enableLogging; }
            set
            {
                _enableLogging = value;
                Log.DebuggingEnabled = value;
            }
        }

        public bool DownloadSingleBlockAlways
        {
            get { return _downloadSingleBlockAlways; }
            set { _downloadSingleBlockAlways = value; }
        }

        public bool AllowRemoteConfigDebugTerminal
        {
            get { return _allowRemoteConfigDebugTerminal; }
            set { _allowRemoteConfigDebugTerminal = value; }
        }

        public string ScratchFolderPath
        {
            get { return _scratchFolderPath; }
            set { _scratchFolderPath = value; }
        }

        public bool ShowLcdSimulatorInSettings
        {
            get => _showLcdSimulatorInSettings;
            set => _showLcdSimulatorInSettings = value;
        }

        /// <summary>
        /// Return a new DebugViewOptions object containing all data from this object
        /// </summary>
        /// <returns>New object, containing data from this one.</returns>
        public DebugViewOptions GetShallowCopy()
        {
            // MemberwiseClone also copies the event's delegate field, so clearing it keeps
            // handlers subscribed to the original from firing for the copy.
            var copy = (DebugViewOptions)MemberwiseClone();
            copy.DataChanged = null;

            return copy;
        }

        #endregion

        #region Event declarations

        /// <summary>
        /// Represents the registered event which is raised when data in this object changes.
        /// </summary>
        public event EventHandler DataChanged;

        #endregion

        #region Protected methods

        protected virtual void OnDataChanged()
        {
            try
            {
                if (DataChanged != null)
                {
                    // Passes null rather than EventArgs.Empty, so handlers must not dereference
                    // the event arguments.
                    DataChanged(this, null);
                }
            }
            catch (Exception ex)
            {
                // Handler exceptions are logged and swallowed, so raising the event never throws
                // to the caller.
                Log.WriteException(this, "OnDataChanged", ex);
            }
        }

        #endregion
    }
}
