/*
 * Supplies localized text to Stimulsoft reports for the IEEE 519 report. It lists the text keys
 * the report can globalize and resolves each key through a ResourceManager bound to this assembly.
 * Each lookup uses whatever the Culture property holds at the time of the call, so changing the
 * culture after construction affects later lookups.
 */
using System.Text;
using Stimulsoft.Base;
using Stimulsoft.Report;
using System.Globalization;
using System.Resources;
using System.Reflection;

namespace Elsalix.PowerView.Reporting
{
    public class IEEE519GlobalizationManager : IStiGlobalizationManager,
        IStiGlobalizationManagerList
    {
        private CultureInfo culture;

        /// <summary>
        /// Each name is a resource key. GetString can resolve it only if the resource set named by
        /// the constructor's basename contains it, and ResourceManager returns null for a key it
        /// cannot find.
        /// </summary>
        public string[] GetTextGlobalizedNames()
        {
            return new string[] {
                "AddiEqui",
                "Address",
                "BusVolt",
                "BusVoltAtPCC",
                "BusVoltAtPCC1",
                "Client",
                "Company",
                "Connection",
                "Criteria",
                "CurrClam",
                "CurrHarm",
                "CurrHarmL1",
                "CurrHarmL2",
                "CurrHarmL3",
                "CurrTDD",
                "Duration",
                "EffeMeasPeri",
                "Email",
                "FirmVers",
                "FlagData",
                "Frequency",
                "HarmNo",
                "IEEE519CompSumm",
                "IEEE519Limi",
                "IEEE519Repo",
                "IEEE519Stan",
                "InstMode",
                "InstName",
                "Instrument",
                "Interval",
                "Limit",
                "Limits",
                "Manufacturer",
                "MaxiDemaLoadCurr",
                "MaxiShorCircCurr",
                "MeasQuan",
                "Measured",
                "Measurement",
                "Name",
                "Objective",
                "OperName",
                "Phone",
                "Sect51",
                "Sect52",
                "SeriNumb",
                "SiteDesc",
                "StarTime",
                "Status",
                "StopTime",
                "TranCapa",
                "TranImpr",
                "VoltHarm95",
                "VoltHarmL1",
                "VoltHarmL2",
                "VoltHarmL3",
                "VoltTHD95",
                "HarmControlTitle",
                "WeeklySummary",
                "DailySummary"
            };
        }

        public string[] GetImageGlobalizedNames()
        {
            // The image list is empty, so Stimulsoft is offered no image keys and GetObject is
            // only reached for names the caller supplies.
            return new string[] {
                
           };
        }

        /// <summary>
        /// When this is null, ResourceManager falls back to the current thread's UI culture for
        /// lookups.
        /// </summary>
        public CultureInfo Culture
        {
            get
            {
                return this.culture;
            }

            set
            {
                this.culture = value;
            }
        }

        /// <summary>
        /// The lookup falls back from the specific culture to its neutral culture and then to the
        /// invariant resources, following the standard ResourceManager rules.
        /// </summary>
        public string GetString(string name)
        {
            return nativeManager.GetString(name, this.Culture);
        }

        public object GetObject(string name)
        {
            return nativeManager.GetObject(name, this.Culture);
        }

        private ResourceManager nativeManager;

        /// <summary>
        /// The basename is resolved against the assembly that contains this class, so the resources
        /// must be embedded in the reporting assembly.
        /// </summary>
        public IEEE519GlobalizationManager(string basename, CultureInfo culture)
        {
            this.nativeManager = new ResourceManager(basename, Assembly.GetExecutingAssembly());
            this.culture = culture;
        }
    }
}
