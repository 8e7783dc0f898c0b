using System.Reflection;
using System.Resources;
using System.Drawing.Design;
using System.Globalization;

namespace Elsalix.PowerView.Reporting
{
	/// <summary>
	/// Implementation StiGlobalizationManager for localize the data panel (dictionary data) in window designer
	/// </summary>
	public class CUSTOMGlobalizationManager : Stimulsoft.Report.IStiGlobalizationManager, Stimulsoft.Report.IStiGlobalizationManagerList 
	{
		#region IStiGlobalizationManagerList Members

		/// <summary>
		/// Returns names of globalized texts
		/// </summary>
		/// <returns>Names of globalized texts</returns>
		public string[] GetTextGlobalizedNames()
		{
			// Each name must match a key in the resource file given by basename, or the designer
			// finds no translation for that dictionary entry.
			return new string[]{"AddiEqui","Address","Client","Company","Company1Phone","Company2Phone","Connection","Count","CurrClam","CustRepo","Dips","Duration","Email","EvenInfo","FirmVers","InstMode","InstName","Instrument","Interval","Manufacturer","Measurement","Name","NomiFreq","NomiVolt","Objective","OperName","Phone","SeriNumb","SiteDesc","StarTime","StopTime","Swells","Transients","Interruptions"};
		}

		/// <summary>
		/// Returns names of globalized images
		/// </summary>
		/// <returns>Names of globalized images</returns>
		public string[] GetImageGlobalizedNames()
		{
			// No images are localized, so an empty list is returned rather than null.
			return new string[]{};
		}
		
		/// <summary>
		/// Null here makes the resource manager fall back to the current UI culture on each lookup.
		/// </summary>
		private CultureInfo culture;
		/// <summary>
		/// Gets or sets used culture.
		/// </summary>
		public CultureInfo Culture
		{
			get{return this.culture;}
			set{this.culture = value;}
		}


		#endregion

		#region IStiGlobalizationManager Members

		/// <summary>
		/// Returns localized value of property as string
		/// </summary>
		/// <param name="name">Name of property</param>
		/// <returns>Localized value as string</returns>
		public string GetString(string name)
		{
			// Looks up the name in the culture set when the manager was built, unless Culture was
			// changed since; a missing key gives null rather than an exception.
			return this.nativeManager.GetString(name, this.Culture);
		}

		/// <summary>
		/// Returns localized value of property as object
		/// </summary>
		/// <param name="name">Name of property</param>
		/// <returns>Localized value as object</returns>
		public object GetObject(string name)
		{
			return this.nativeManager.GetObject(name, this.Culture);
		}

		#endregion

		#region IStiLocalizationManager Members

		private ResourceManager nativeManager;

		/// <summary>
		/// Creates a new instance of type CUSTOMGlobalizationManager
		/// </summary>
		/// <param name="basename">Base name of manager</param>
		/// <param name="culture">The current culture</param>
		public CUSTOMGlobalizationManager(string basename, CultureInfo culture)
		{
            // Resources are looked up in the assembly that holds this class, so basename must name
            // a resource embedded in it.
            this.nativeManager = new ResourceManager(basename, Assembly.GetExecutingAssembly());            
            this.culture = culture;
		}
		#endregion

	}
}
