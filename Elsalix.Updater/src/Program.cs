/*
 * Entry point of the updater. It reads the UI culture from the main application's config file,
 * allows only one running updater per product version, loads settings and then runs the update
 * form until it closes. Any error while reading the culture is ignored, which leaves the default
 * culture in place.
 */
using System;
using System.Globalization;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Elsalix.Updater
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            try
            {
                // load the culture from powerview's config
                XDocument xDoc = XDocument.Load(UserFolders.GetApplicationDataPath(@"\Elsalix\PowerView") + "\\Elsalix.PowerView.v3.config");
                if (xDoc.Root != null)
                {
                    // Takes the Culture element of the first child of the root that has one. If no
                    // child has it, FirstOrDefault yields null and .Value throws, which the empty
                    // catch swallows.
                    Localization.CurrentCulture = new CultureInfo(xDoc.Root.Elements()
                              .Select(x => x.Element("Culture")).FirstOrDefault(x => x != null).Value);
                }
            }
            catch (Exception)
            {
            }

            // only one instance of this path
            using (SingleProgramInstance spi = new SingleProgramInstance("Elsalix.Updater." + Application.ProductVersion))
            {
                // A second launch with the same name activates the existing instance and exits
                // without showing a form.
                if ((spi != null) && (!spi.IsSingleInstance))
                {
                    spi.ActivateOtherInstance();
                    return;
                }

                try
                {
                    // Settings load failures are only logged; the form starts regardless.
                    SettingsHelper<Settings>.Load();
                    SettingsHelper<ProxySettings>.Load();
                }
                catch (Exception e)
                {
                    LogU.WriteException("Main", e);
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                Application.Run(new UpdateForm());
            }
        }
    }
}
