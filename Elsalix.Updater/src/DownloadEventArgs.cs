/*
 * Event data naming the target file of a download; the value is stored as given, null included,
 * and never changes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Elsalix.Updater
{
  public class DownloadEventArgs : EventArgs
  {
    readonly string fileName;

    [DebuggerStepThrough()]
    public DownloadEventArgs(string fileName)
    {
      this.fileName = fileName;
    }

    /// <summary>
    /// Indicates the target file.
    /// </summary>
    [Description("Indicates the target file.")]
    public string FileName { [DebuggerStepThrough()] get { return fileName; } }
  }
}
