/*
 * Shows a new-version dialog when notifications are allowed, stores the user's "show next time"
 * choice in the view settings, and starts the updater if the dialog ends with OK. The dialog
 * appears when the stored record still asks to be notified, or when the reported version differs
 * from the stored one. In the second case a new record for the reported version replaces the old
 * one.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Common.Rss;
using Elsalix.PowerView.Presentation;
using Elsalix.Updater;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer
{
    internal class NewVersionAvailableNotifier : INewVersionAvailableNotifier
    {
        private readonly IUpdateProcessor _updateProcessor;

        public NewVersionAvailableNotifier(IUpdateProcessor updateProcessor)
        {
            _updateProcessor = updateProcessor;
        }

        public void Notify(IVersionInfo versionInfo)
        {
            var notification = SettingsHelper<ViewOptions>.Current.Environment.SwVersionNotification;
            if (!notification.AllowNotifications)
            {
                return;
            }

            if (NewVersionNotification(versionInfo, notification))
            {
                _updateProcessor.StartUpdateProcess();
            }
        }

        private static bool NewVersionNotification(IVersionInfo versionInfo, LastKnownSoftwareVersion notification)
        {
            if (notification.Notify)
            {
                // The stored record is reused here, so its Version is kept and only Notify is
                // rewritten after the dialog.
                return ShowNewVersionWindow(versionInfo, notification);
            }
            else if (notification.Version != versionInfo.Version)
            {
                // Notify = false is only a starting value, because ShowNewVersionWindow overwrites
                // it with the dialog's checkbox state.
                notification = new LastKnownSoftwareVersion { Version = versionInfo.Version, Notify = false };
                return ShowNewVersionWindow(versionInfo, notification);
            }
            // Same version and Notify off: no dialog, no settings change and no update.
            return false;
        }

        private static bool ShowNewVersionWindow(IVersionInfo versionInfo, LastKnownSoftwareVersion notification)
        {
            using (var warningWindow = new DecisionWindowWithDisable(new SystemIconProvider(WindowTypeEnum.Info)))
            {
                warningWindow.Title = Localization.GetString("UpdaterNewVersionFoundTitle");
                warningWindow.Content = string.Format(Localization.GetString("SoftwareUpdateNewVersionFound"), versionInfo.Version);
                warningWindow.ShowDialog();

                // The record is written back whatever the dialog result, so cancelling still saves
                // the version and the checkbox choice.
                notification.Notify = warningWindow.ShowFormNextTime;
                SettingsHelper<ViewOptions>.Current.Environment.SwVersionNotification = notification;

                // Only OK starts the update process; any other result returns false.
                return warningWindow.DialogResult == DialogResult.OK;
            }
        }
    }
}
