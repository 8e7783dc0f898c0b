/*
 * Supplies localized text to Stimulsoft reports for the RALRAREL report. It exposes a fixed list
 * of text keys and no image keys, and reads each value from this assembly's resources through a
 * ResourceManager. Lookups use the current value of Culture.
 */
using System.Text;
using Stimulsoft.Base;
using Stimulsoft.Report;
using System.Globalization;
using System.Resources;
using System.Reflection;

using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting
{
    public class RALRARELGlobalizationManager : IStiGlobalizationManager,
        IStiGlobalizationManagerList
    {
        private CultureInfo culture;

        /// <summary>
        /// These keys must match entries in the resource set given by basename, because a missing
        /// key yields null from ResourceManager.
        /// </summary>
        public string[] GetTextGlobalizedNames()
        {
            return new string[] {
                "Address",
                "Client",
                "Company",
                "ConnConsAndProd",
                "ConnConsNo",
                "Corresponds",
                "Email",
                "InveType",
                "MeasPlaceNumb",
                "LocaNo",
                "MeasPara",
                "MeasResu",
                "Name",
                "NoteInsuResuAvai",
                "NoteNotAllRequ",
                "Parameter",
                "Phone",
                "PsubKW",
                "PVSystProd",
                "QsubKvar",
                "QsubKvar1",
                "QsubMERsubQsubEMsub",
                "SONDXX3",
                "SyncGene",
                "UsubV",
                "UsubV1",
                "Comment"
            };
        }

        public string[] GetImageGlobalizedNames()
        {
            return new string[] {};
        }

        /// <summary>
        /// A null culture makes lookups use the current thread's UI culture.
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

        public string GetString(string name)
        {
            return nativeManager.GetString(name, this.Culture);
        }

        /// <summary>
        /// Values come back as object, so the caller must cast them to the type stored in the
        /// resources.
        /// </summary>
        public object GetObject(string name)
        {
            return nativeManager.GetObject(name, this.Culture);
        }

        private ResourceManager nativeManager;

        /// <summary>
        /// Resources are searched in the assembly containing this class.
        /// </summary>
        public RALRARELGlobalizationManager(string basename, CultureInfo culture)
        {
            this.nativeManager = new ResourceManager(basename, Assembly.GetExecutingAssembly());
            this.culture = culture;
        }
    }
}
