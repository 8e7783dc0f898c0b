/*
 * Runs Program.Main on an STA thread, waits for the main window, checks its title and closes it.
 * It then removes the static handlers and queue state that Main leaves, so later tests in the
 * WinForms collection run without them. The start test runs Main twice, first without a settings
 * file and then with a saved culture, and restores the file and culture in finally. The exception
 * test calls the private thread-exception handler through reflection and lets a timer press the
 * dialog's third button.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Elsalix.PowerView;
using Elsalix.PowerView.Analyzer;
using Elsalix.PowerView.Presentation;
using PSTaskDialog;
using Xunit;

namespace PowerView.Tests.Start
{
    /// <summary>
    /// The program's start through Program.Main: settings, culture, the main window.
    /// </summary>
    [Collection("WinForms")]
    public class ProgramStartTests
    {
        private static void RunMainAndCloseMainWindow()
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                // An exception from Main is kept and asserted at the end rather than being lost on
                // the worker thread.
                try { Program.Main(); }
                catch (Exception ex) { error = ex; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            var deadline = DateTime.Now.AddSeconds(60);
            // Polls every 100 ms, because Invoke below needs MainForm set and its handle created.
            while (DateTime.Now < deadline && (MDIParentForm.MainForm == null || !MDIParentForm.MainForm.IsHandleCreated))
                Thread.Sleep(100);
            var mainForm = MDIParentForm.MainForm;
            Assert.NotNull(mainForm);
            // The title is read through Invoke, on the thread that owns the window.
            Assert.Contains(Localization.GetApplicationNameAndFullVersion(), mainForm.Invoke(new Func<string>(() => mainForm.Text)) as string);
            // Closing the main window ends Application.Run, which lets the thread finish.
            mainForm.Invoke(new Action(mainForm.Close));
            Assert.True(thread.Join(60000), "Application.Run did not end after the main window closed");
            // Main's handlers (a modal box for any later error, GuiThreadQueue.End at any later exit) and its ended queue are not left to the tests after this one.
            Application.ThreadException -= (ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(ThreadExceptionEventHandler), typeof(Program), "Application_ThreadException");
            Application.ApplicationExit -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), typeof(Program), "Application_ApplicationExit");
            AppDomain.CurrentDomain.UnhandledException -= (UnhandledExceptionEventHandler)Delegate.CreateDelegate(typeof(UnhandledExceptionEventHandler), typeof(Program), "CurrentDomain_UnhandledException");
            // Setting the private _ended flag back to false lets the next Main use GuiThreadQueue
            // again.
            typeof(Elsalix.PowerView.Common.GuiThreadQueue).GetField("_ended", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            Assert.Null(error);
        }

        [Fact]
        public void Start_writes_default_settings_then_applies_the_saved_culture_and_closes()
        {
            var settingsFile = ViewOptions.Default.DefaultFileName;
            // The user's settings file is kept so that finally can put it back.
            var backup = File.Exists(settingsFile) ? File.ReadAllText(settingsFile) : null;
            var culture = Localization.CurrentCulture;
            try
            {
                // Deleting the file makes the first run write the defaults.
                File.Delete(settingsFile);
                RunMainAndCloseMainWindow();
                Assert.True(File.Exists(settingsFile), "a missing settings file is written with defaults");

                // The saved culture should be read and applied by the second run of Main.
                ViewOptions.Current.Environment.Culture = "de-DE";
                ViewOptions.Save();
                RunMainAndCloseMainWindow();
                Assert.Equal("de-DE", ViewOptions.Current.Environment.Culture);
                Assert.Equal("de-DE", Localization.CurrentCulture.Name);
            }
            finally
            {
                // Restores the previous file, or removes the one written by the test when none
                // existed.
                if (backup != null) File.WriteAllText(settingsFile, backup);
                else File.Delete(settingsFile);
                Localization.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Ignore_all_shows_the_exception_dialog_once_and_then_only_logs()
        {
            var handler = typeof(Program).GetMethod("Application_ThreadException", BindingFlags.NonPublic | BindingFlags.Static);
            var ignoreAll = typeof(Program).GetField("_ignoreAllExceptions", BindingFlags.NonPublic | BindingFlags.Static);
            // Clears the flag so that a value left by an earlier run does not matter.
            ignoreAll.SetValue(null, false);
            int dialogs = 0;

            var thread = new Thread(() =>
            {
                // While the dialog is up, press its third command button ("ignore all").
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<TaskDialogForm>().FirstOrDefault();
                    if (dialog == null) return;
                    dialogs++;
                    // Index 2 is the third command button; each tick that finds a dialog counts
                    // it.
                    dialog.CommandButtons[2].PerformClick();
                };
                timer.Start();
                var args = new ThreadExceptionEventArgs(new InvalidOperationException("first"));
                // Invoke is synchronous and returns once the dialog is closed.
                handler.Invoke(null, new object[] { null, args });
                // If this call showed a dialog, the timer would press it again and dialogs would
                // reach 2.
                handler.Invoke(null, new object[] { null, new ThreadExceptionEventArgs(new InvalidOperationException("second")) });
                timer.Stop();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(60000), "the second exception must not show a dialog");

            Assert.Equal(1, dialogs);
            // The manager records the pressed button index, 2.
            Assert.Equal(2, TaskDialogManager.CommandButtonResult);
            Assert.True((bool)ignoreAll.GetValue(null));
            // Resets the static flag so that later tests see dialogs again.
            ignoreAll.SetValue(null, false);
        }
    }
}
