/*
 * Holds the analyzer's user options (records folder, first-startup flag, single-instance flag)
 * and, on construction, collects the .pwv files in the common application data Samples folder into
 * a file list provider exposed as SampleFiles.
 */
using System;
using System.IO;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer
{
    [Serializable]
	public class ConfigOptions
    {
        ///Default my documents subfolder
        private string _defaultRecordsFolder = UserFolders.GetMyDocumentsSubfolder(string.Empty);
        /// <summary>
        /// Starts true on a newly created options object and changes only through the FirstStartup
        /// setter.
        /// </summary>
        private bool _firstStartup = true;

        /// <summary>
        /// Creates the configured options
        /// </summary>
        public ConfigOptions()
        {
            string[] files;

            try
            {
                // "Samples" is appended with no separator, so the common app data path must
                // already end with one.
                files = Directory.GetFiles(UserFolders.GetCommonAppDataPath() + @"Samples", "*.pwv");
            }
            catch
            {
                // Any failure, such as a missing folder, gives an empty sample list instead of
                // failing construction.
                files = new string[]{};
            }
            this.ld = new FileListProvider(files);
        }
        /// <summary>
        /// Provides access to files list
        /// </summary>
        private readonly IFileListProvider ld;

        public IFileListProvider SampleFiles => this.ld;

        public string DefaultRecordsFolder
        { get { return _defaultRecordsFolder; } set { _defaultRecordsFolder = value; } }

        public bool FirstStartup
        { get { return _firstStartup; } set { _firstStartup = value; } }

        private bool _allowOnlyOneProgramInstance = false;

        public bool AllowOnlyOneProgramInstance
        {
            get { return _allowOnlyOneProgramInstance; }
            set { _allowOnlyOneProgramInstance = value; }
        }


    }
}
