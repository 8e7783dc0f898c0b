/*
 * Starts the application: it turns logging on, loads the view and proxy settings and applies the
 * configured culture. When the settings allow only one program instance, it either carries on or
 * hands over to the instance already running. Otherwise it sets up the skin, reports, licenses and
 * visual styles, logs details about the environment, attaches the exit and exception handlers, and
 * runs the MDI parent form with the command-line arguments as files to open. Unhandled exceptions
 * from the UI thread and the AppDomain both go to Application_ThreadException. That handler logs
 * them and lets the user quit, ignore this one, or ignore all later ones.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using PSTaskDialog;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Analyzer;

using Elsalix.PowerView.Reporting;
using ExporterType = Elsalix.PowerView.Presentation.Export.ExporterType;

namespace Elsalix.PowerView
{
    public static class Program
    {
        /// <summary>
        /// Set only by the "ignore all" dialog choice and never reset; once true, later exceptions
        /// are still logged but no dialog is shown.
        /// </summary>
        static bool _ignoreAllExceptions = false;

        [STAThread]
        public static void Main(params string[] args)
        {
            // Logging is forced on before the settings load, so startup failures are recorded; the
            // user's own setting replaces this value further down.
            Log.DebuggingEnabled = true;
            // The log goes to a Log folder under the company and application prefix folders inside
            // My Documents.
            Log.SetLogFileName(UserFolders.GetMyDocumentsPath() + @"{0}\{1}\Log".FormatWith(VendorInfo.AssemblyCompanyNamePrefix, VendorInfo.AssemblyAppNamePrefix), VendorInfo.AssemblyAppNamePrefix, "log", true);
            Log.TryTracing();
            Log.WriteLine("Main(): Program started, checking for running instances");


            // A failure to load settings is only logged here, and startup goes on to read
            // SettingsHelper<ViewOptions>.Current below.
            try
            {
                var viewOptions = SettingsHelper<ViewOptions>.Load();
                var proxy = SettingsHelper<ProxySettings>.Load();

            }
            catch (Exception ex)
            {
                Log.WriteException("(main)", ex);
                //We already have handlers that catch this later on
            }

            Log.DebugWriteLine("Check point 001");

            Log.DebuggingEnabled = SettingsHelper<ViewOptions>.Current.Debug.EnableLogging;

            Log.DebugWriteLine("Check point 002");


            // The culture is set before any form or localized text is created, so the UI and
            // number and date formatting use it from the start.
            SetCurrentCulture();

            try
            {
                Log.DebugWriteLine("Check point 003");

                // Stays null when several instances are allowed; the finally block disposes it
                // only if it was created.
                SingleProgramInstance singleInstance = null;
                try
                {
                    if (SettingsHelper<ViewOptions>.Current.Config.AllowOnlyOneProgramInstance)
                    {
                        singleInstance = new SingleProgramInstance(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name);
                    }

                    Log.DebugWriteLine("Check point 004");
                    // The app runs when instances are not restricted or when this process is the
                    // only one; otherwise control passes to the instance already running.
                    if (!SettingsHelper<ViewOptions>.Current.Config.AllowOnlyOneProgramInstance || (singleInstance != null && singleInstance.IsSingleInstance))
                    {
                        DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(DevExpress.LookAndFeel.SkinStyle.VisualStudio2013Light);

                        // Report components are registered, then initialized, and then the
                        // exporter license is registered, all before any form exists.
                        StimulsoftReportInitializer.RegisterStimulsoftReports();

                        StimulsoftReportInitializer.InitializeReports();
                        ExporterType.GemboxReportsLicense.RegisterReportsLicense();



                        Log.DebugWriteLine("Check point 005");
                        // Both visual-style calls must come before the first window is created;
                        // SetCompatibleTextRenderingDefault throws if a window already exists.
                        Application.EnableVisualStyles();
                        Log.DebugWriteLine("Check point 006");
                        Application.SetCompatibleTextRenderingDefault(false);

                        Log.DebugWriteLine("Check point 007");

                        Log.WriteLine("Main()", "New application instance started");
                        Log.WriteLine("APPLICATION INFO:    ", "Assembly product name: " + Application.ProductName + ", version " + Application.ProductVersion + " (" + SvnBuild.WorkingCopyProjectPath + ")");
                        Log.WriteLine("APPLICATION INFO:    ", "Assembly executable path: " + Application.ExecutablePath);
                        Log.WriteLine("APPLICATION INFO:    ", "Localized product name: " + Localization.GetApplicationNameAndFullVersion());
                        Log.WriteLine("APPLICATION INFO:    ", "OS Version: " + Utility.CurrentWindowsVersionWithSP);

                        Log.WriteLine("APPLICATION INFO:    ", GetDotNetVersion.GetVersion());
                                                                      


                        //=== Main program starts here =================================================================
                        Log.DebugWriteLine("Check point 008");
                        AttachHandlers();


                        // ThreadException covers exceptions raised in the UI message loop, and
                        // UnhandledException covers other threads; both lead to the same dialog.
                        Application.ThreadException += Application_ThreadException;
                        AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

                        Log.DebugWriteLine("Starting MDI Parent form");

                        MDIParentForm mdiForm = new MDIParentForm();

                        // Command-line arguments are handed to the main form as files to open.
                        mdiForm.FilesToOpen.AddRange(args);

                        // Blocks until the main form closes or Application.Exit is called.
                        Application.Run(mdiForm);
                        Log.WriteLine("Main()", "Application ended");
                    }
                    else
                    {
                        Log.WriteLine("Main(): Another instance is running and will be activated");
                        // singleInstance is never null here, because this branch runs only when a
                        // single instance is required and this process is not it.
                        singleInstance.ActivateOtherInstance();
                    }
                }
                finally
                {
                    // Runs after Application.Run returns or after the other instance has been
                    // activated, so whatever SingleProgramInstance holds is kept for the whole
                    // run.
                    if (singleInstance != null) singleInstance.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Catches startup and form-construction failures that no handler is attached for
                // yet, and shows the raw message and stack trace.
                Log.WriteException("Main()", ex);
                MessageBox.Show(ex.Message + "\nStackTrace:\n" + ex.StackTrace);
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Exception objects are sent to the thread-exception handler so they get the same
            // logging and dialog; any other thrown object is only logged as text.
            if (e.ExceptionObject == null)
                return;

            Exception ex = e.ExceptionObject as Exception;
            if (ex != null)
            {
                Application_ThreadException(sender, new ThreadExceptionEventArgs(ex));
                return;
            }

            Log.WriteLine(sender, e.ExceptionObject.ToString());
        }

        private static void SetCurrentCulture()
        {
            try
            {
                // An unknown culture name makes GetCultureInfo throw, and a null name throws as
                // well; the catch below then leaves every culture unchanged.
                CultureInfo culture = CultureInfo.GetCultureInfo(SettingsHelper<ViewOptions>.Current.Environment.Culture);
                Thread.CurrentThread.CurrentUICulture = culture;
                Thread.CurrentThread.CurrentCulture = culture;
                // Localization keeps its own culture, so it is updated along with both thread
                // cultures.
                Localization.CurrentCulture = culture;

                Log.WriteLine("Culture settings: ", SettingsHelper<ViewOptions>.Current.Environment.Culture, ", current culture was changed to: ", Thread.CurrentThread.CurrentUICulture.DisplayName);
            }
            catch (Exception ex)
            {
                Log.WriteLine("Culture settings: ", "ERROR CHANGING CULTURE INFO");
                Log.WriteException("Main()", ex);
            }
        }

        /// <summary>
        /// Attaches application event handlers.
        /// </summary>
        private static void AttachHandlers()
        {
            Application.ApplicationExit += Application_ApplicationExit;
        }

        /// <summary>
        /// Detaches application event handlers.
        /// </summary>
        private static void DetachHandlers()
        {
            Application.ApplicationExit -= Application_ApplicationExit;
        }

        /// <summary>
        /// Closes the log and the GUI thread queue, then unsubscribes itself so the handler does
        /// not stay attached after exit.
        /// </summary>
        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            Log.GetStackTrace("(main)", "app exit");

            Log.ApplicationClosing();
            GuiThreadQueue.End();
            DetachHandlers();
        }


        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Logging happens before the ignore-all check, so exceptions the user chose to ignore
            // still reach the log.
            Log.WriteException("(main)", "app exception", e.Exception);
            Log.GetStackTrace("(main)", "app exception");

            // Inner exception details are logged only when both its message and its stack trace
            // are present.
            if (e.Exception.InnerException != null && e.Exception.InnerException.Message != null && e.Exception.InnerException.StackTrace != null)
            {
                Log.WriteException("(main)", "-- inner exception details", e.Exception.InnerException);
            }


            if (_ignoreAllExceptions)
                return;

            var exceptionName = Utility.SplitIntoWords(e.Exception.GetType().Name);

            // Command buttons are passed as one string: each label and its description are joined
            // by a newline, and buttons are separated by '|'. Their order gives the results the
            // switch below tests, 0 for quit and 2 for ignore all.
            TaskDialogManager.ShowTaskDialogBox(
                Localization.GetAndFormat("UnhandledExceptionTitle", exceptionName),
                Localization.GetAndFormat("UnhandledExceptionSubtitle", VendorInfo.AppNameShort),
                Localization.GetAndFormat("UnhandledExceptionMessage", exceptionName, VendorInfo.AppNameShort),
                Localization.GetAndFormat("ExceptionDetails", e.Exception.Message, GetTopStackTrace(e.Exception), Log.LogFileName),
                Localization.GetString("ExceptionDisclaimer"),
                "",
                "",
                Localization.GetString("ExceptionQuitNowButton") + "\n" + Localization.GetAndFormat("ExceptionQuitNowDescription", VendorInfo.AppNameShort) +
                "|" + Localization.GetString("ExceptionIgnoreButton") + "\n" + Localization.GetString("ExceptionIgnoreDescription") +
                "|" + Localization.GetString("ExceptionIgnoreAllButton") + "\n" + Localization.GetAndFormat("ExceptionIgnoreAllDescription", VendorInfo.AppNameShort),
                eTaskDialogButtons.None,
                eSysIcons.Error,
                eSysIcons.Warning
            );

            // Result 1 (ignore) has no case, so the handler just returns and the application keeps
            // running.
            switch (TaskDialogManager.CommandButtonResult)
            {
                case 0:
                    try
                    {
                        // Closing the main form ends the Application.Run loop; when there is no
                        // main form or it is already disposing, Application.Exit is used instead.
                        // Any failure while doing so is swallowed, so the handler cannot throw
                        // again.
                        if (MDIParentForm.MainForm != null && !MDIParentForm.MainForm.Disposing)
                        {
                            MDIParentForm.MainForm.Close();
                        }
                        else
                        {
                            Application.Exit();
                        }
                    }
                    catch { }
                    break;
                case 2:
                    _ignoreAllExceptions = true;
                    try
                    {
                        if (MDIParentForm.MainForm != null && !MDIParentForm.MainForm.Disposing)
                        {
                            // The title suffix keeps it visible that later exceptions will no
                            // longer show a dialog.
                            MDIParentForm.MainForm.Text = MDIParentForm.MainForm.Text + " [WARNING: EXCEPTIONS NOT HANDLED]";
                        }
                    }
                    catch(Exception ex)
                    {
                        Log.WriteException("(main)", ex);
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns only the text before the first '(' of the stack trace, without the namespace
        /// prefix, "at " and line breaks. For example, "   at Elsalix.PowerView.Foo.Bar(Int32
        /// x)\r\n..." becomes "Foo.Bar". With no '(' past position 0, the whole trace is returned.
        /// </summary>
        private static string GetTopStackTrace(Exception exception)
        {
            var remoteStackTrace = exception.StackTrace;
            if (string.IsNullOrEmpty(remoteStackTrace))
                return "";

            // IndexOf gives -1 when there is no '(' at all; that case and a '(' at position 0 both
            // fall through to return the full trace.
            int topCallEndIndex = remoteStackTrace.IndexOf('(');
            if (topCallEndIndex > 0)
                return remoteStackTrace.Substring(0, topCallEndIndex).Replace("Elsalix.PowerView.", "").Replace("at ", "").Replace("\n", "").Replace("\r", "").Trim();

            return remoteStackTrace;
        }
    }
}
