using System;
using Elsalix.PowerView.Common;

namespace Elsalix.Updater
{
    /// <summary>
    /// The updater's name for the common log: inside this namespace the name Log is taken by the
    /// obsolete class that points here. The updater process keeps its own log file.
    /// </summary>
    public static class LogU
    {
        public static bool TracingEnabled
        {
            get { return PowerView.Common.Log.TracingEnabled; }
            set { PowerView.Common.Log.TracingEnabled = value; }
        }

        public static void SetLogFileName(string folder, string prefix, string extension, bool oneFilePerDay)
        {
            PowerView.Common.Log.SetLogFileName(folder, prefix, extension, oneFilePerDay);
        }

        public static bool TryTracing()
        {
            return PowerView.Common.Log.TryTracing();
        }

        public static void WriteLine(object sender, params object[] message)
        {
            PowerView.Common.Log.WriteLine(sender, message);
        }

        public static void WriteException(object sender, Exception ex)
        {
            PowerView.Common.Log.WriteException(sender, ex);
        }
    }
}
