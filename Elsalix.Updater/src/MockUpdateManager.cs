/*
 * Simulated update manager that sleeps instead of doing real work. Login always succeeds, the
 * version returned is fixed, and the download sends progress updates until StopCurrentOperation is
 * called.
 */
using System.Threading;
using Elsalix.PowerView.Common;

namespace Elsalix.Updater
{
    internal class MockUpdateManager : BaseUpdateManager
    {
        private volatile bool _stop;

        public override bool Login()
        {
            Thread.Sleep(1000);
            return true;
        }

        public override IVersionInfo GetNewVersionNumber()
        {
            Thread.Sleep(2000);
            return new VersionInfo("2.0.510");
        }

        public override DownloadResult SaveReleaseToLocalFolder()
        {
            Thread.Sleep(2000);
            // Reset so that a stop left over from an earlier call does not end this run at once.
            _stop = false;
            long bytesTotal = 40 * 1024 * 1024;
            // _stop is volatile, so a stop requested from another thread is seen on the next
            // check. Success is returned even after an early stop.
            for (int i = 0; i < 1000 & !_stop; ++i)
            {
                Thread.Sleep(1);
                // Integer division gives 41943 bytes per step, so the last report (i = 999) is
                // 41,901,057, just under 41,943,040.
                long bytesDownloaded = bytesTotal / 1000 * i;
                OnProgressChanged(bytesDownloaded, bytesTotal);
            }
            return new DownloadResult(DownloadResultType.Success, SettingsHelper<Settings>.Current.TemporaryFolder + "PowerView2.0.510\\PowerView.zip");
        }

        public override void StopCurrentOperation()
        {
            _stop = true;
        }
    }
}
