/*
 * Shows the native Windows Open file dialog through comdlg32 and returns the full path of the
 * chosen file. Callers set the filter, title and default extension through properties and then
 * call ShowOpen with the starting directory. ShowOpen copies these values into an OpenFileName
 * structure, passes it to GetOpenFileName, and reads the selected path back from the same object.
 * A cancel, a failure or an exception yields an empty string.
 */
using System;
using System.Runtime.InteropServices;


namespace Elsalix.PowerView.Common
{
    #region dll imports
    //openfiledialog
    //The GetOpenFileName function creates an Open common dialog box that lets the user specify the drive, directory, and name of a file or set of files to open.
    //BOOL GetOpenFileName(LPOPENFILENAME lpofn);
    #endregion
    public class OpenDialog
    {
        #region structs and internal classes
        /// <summary>
        /// Managed copy of the native OPENFILENAME structure. Sequential layout maps these fields
        /// one by one onto native memory, so their order and types must stay exactly as they are.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        class OpenFileName
        {
            public int structSize = 0;
            public IntPtr dlgOwner = IntPtr.Zero;
            public IntPtr instance = IntPtr.Zero;
            public String filter;

            public String customFilter;
            public int maxCustFilter = 0;
            public int filterIndex = 0;
            public String file;
            public int maxFile = 0;
            public String fileTitle;
            public int maxFileTitle = 0;
            public String initialDir;
            public String title;
            public int flags = 0;
            public short fileOffset = 0;
            public short fileExtension = 0;
            public String defExt;
            public IntPtr custData = IntPtr.Zero;
            public IntPtr hook = IntPtr.Zero;
            public String templateName;
            public IntPtr reservedPtr = IntPtr.Zero;
            public int reservedInt = 0;
            public int flagsEx = 0;
        }
        #endregion

        #region extern handles
        /// <summary>
        /// The structure is passed as a class marked In and Out, so the dialog's writes to the
        /// file, title and offset fields are copied back into the same object.
        /// </summary>
        [DllImport("comdlg32.dll", EntryPoint = "GetOpenFileName", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool GetOpenFileName([In, Out] OpenFileName ofn);

        #endregion

        #region public methods
        public string ShowOpen(string path)
        {
                        
            try
            {
                OpenFileName ofn = new OpenFileName();

                // The dialog reads this size to tell which version of the structure it was given,
                // so it must be set before the call.
                ofn.structSize = Marshal.SizeOf(ofn);

                ofn.filter = filter;

                // This buffer holds 257 characters, and maxFile reports that size to the dialog. A
                // selected path longer than the buffer makes the call fail instead of returning
                // the path.
                ofn.file = new string(new char[257]);
                ofn.maxFile = ofn.file.Length;

                ofn.fileTitle = new string(new char[65]);
                ofn.maxFileTitle = ofn.fileTitle.Length;

                ofn.initialDir = path;
                ofn.title = title;
                ofn.defExt = defext;

                // The call returns false when the user cancels or the dialog fails, and the method
                // then falls through to the empty string.
                if (OpenDialog.GetOpenFileName(ofn))
                {

                    Log.WriteLine("Selected file with full path: {0}", ofn.file);
                    Log.WriteLine("Selected file name: ", ofn.fileTitle);
                    Log.WriteLine("Offset from file name: ", ofn.fileOffset.ToString());
                    Log.WriteLine("Offset from file extension: ", ofn.fileExtension.ToString());
                    
                    return ofn.file;
                }


            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
            }

            return string.Empty;
        }
        #endregion
        #region public properties
        public string Filter
        {
            get
            {
                return filter;
            }
            set
            {
                filter = value;
            }
        }

        public string Path
        {
            get
            {
                return path;
            }
            set
            {
                path = value;
            }
        }

        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }

        public string DefExt
        {
            get
            {
                return defext;
            }
            set
            {
                defext = value;
            }
        }
        #endregion

        private string filter;

        private string path;

        private string title;

        private string defext;
    }
}
