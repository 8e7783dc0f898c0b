// Plain stand-in for FlashMe.exe, the instrument vendor's firmware flasher that Analyzer FirmwareUpdater starts from the
// unpacked firmware package (its manual, "safe mode" update). It flashes no device: it lists the package it was
// started in (the working folder) and says that no instrument was written.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace FlashMe
{
    internal static class Program
    {
        [STAThread]
        private static int Main()
        {
            var folder = Environment.CurrentDirectory;
            var files = Directory.GetFiles(folder).Select(Path.GetFileName).Where(name => !name.Equals("FlashMe.exe", StringComparison.OrdinalIgnoreCase));
            MessageBox.Show("Firmware flasher stand-in: no instrument is written.\n\nPackage folder: " + folder + "\nFiles: " + string.Join(", ", files),
                "FlashMe (stand-in)", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return 0;
        }
    }
}
