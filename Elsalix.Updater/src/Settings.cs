/*
 * Holds the updater's settings on a SettingsHelper base: the config file location under the user's
 * application data folder, the product version, the update server's base URL and the download
 * buffer size. The setters normalize their input, so the URL always ends in a slash and the buffer
 * never drops below 1024. The temporary download folder is worked out again on every read.
 */
using Elsalix.PowerView.Common;
using System;
using System.IO;
using System.Windows.Forms;

namespace Elsalix.Updater
{
    public class Settings : SettingsHelper<Settings>
    {
        #region private data 

        /// <summary>
        /// Static, so every instance shares one config path, fixed when the type is first
        /// initialized.
        /// </summary>
        private static string fileName = String.Format("{0}\\Metrer.Updater.config", UserFolders.GetApplicationDataPath("\\Elsalix\\PowerView"));
        private static string _defaultUrl = "https://updates.example/";
        /// <summary>
        /// Starts as the running application's product version until the setter replaces it.
        /// </summary>
        private string _version = System.Windows.Forms.Application.ProductVersion;
        private string _baseUrl = _defaultUrl;
        private int _downloadBufferSize = 2048;
        #endregion

        #region public properties 

        /// <summary>
        /// Default file name for the settings
        /// </summary>
        public override string DefaultFileName
        {
            get
            {
                return fileName;
            }
        }

        /// <summary>
        /// Application version
        /// </summary>
        public override string Version
        {
            get
            {
                return _version;
            }

            set
            {
                _version = value;
            }
        }

        /// <summary>
        /// Base URL
        /// </summary>
        public string BaseURL
        {
            get
            {
                return _baseUrl;
            }

            set
            {
                // A null value falls back to the default URL, so EndsWith below never sees null.
                _baseUrl = value ?? _defaultUrl;

                if (!_baseUrl.EndsWith("/"))
                {
                    _baseUrl += "/";
                }
            }
        }

        /// <summary>
        /// Download buffer size
        /// </summary>
        public int DownloadBufferSize
        {
            get
            {
                return _downloadBufferSize;
            }

            set
            {
                _downloadBufferSize = value;

                // Any value under 1024, including zero or negatives, is raised to 1024. For
                // example, 512 is stored as 1024.
                if (_downloadBufferSize < 1024)
                {
                    _downloadBufferSize = 1024;
                }
            }
        }

        /// <summary>
        /// Temporary folder for ZIP downloads 
        /// </summary>
        public string TemporaryFolder
        {
            get
            {
                string tempPath = Path.GetTempPath();

                // The backslash is added only when missing, so the subfolder is neither doubled
                // nor glued onto the temp folder's name.
                if (!tempPath.EndsWith("\\"))
                {
                    tempPath += "\\";
                }

                // The path is only built here. Nothing creates the folder.
                tempPath += "Elsalix\\Updater\\";

                return tempPath;
            }
        }

        #endregion
    }
}
