/*
 * Looks up a named string in the GB resources, using the culture that the presentation layer's
 * Localization reports as current.
 */
using System.Text;
using Stimulsoft.Report;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Chinese.Resources;


namespace Elsalix.PowerView.Reporting.PV.Chinese
{
   public  class LocalizationGB
    {
       /// <summary>
       /// A name absent from the resources yields null from ResourceManager.GetString rather than
       /// an exception.
       /// </summary>
       public static string GetString(string name)
       {
           // Always uses the application's current culture, not GBResources.Culture.
           return GBResources.ResourceManager.GetString(name, Elsalix.PowerView.Presentation.Localization.CurrentCulture);
       }
    }
}
