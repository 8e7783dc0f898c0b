/*
 * Starts the updater executable found beside the running assembly, and if the launch throws, logs
 * the exception and shows the user an error dialog.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer
{
    public class UpdateProcessor : IUpdateProcessor
    {
        public void StartUpdateProcess()
        {
            try
            {
                // Using the assembly's own folder, not the working directory, finds the updater
                // wherever the process was launched from.
                var executingPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                Process.Start(Path.Combine(executingPath, "Elsalix.Updater.exe"));
            }
            catch (Exception ex)
            {
                Log.WriteException("Updater", ex);

                MessageBox.Show("Unable to start Elsalix Updater. Check if you have sufficient privileges to install applications on this machine.",
                    "Elsalix Updater could not start", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
            }
        }
    }
}
