using System.Reflection;
using System.Resources;
using System.Drawing.Design;
using System.Globalization;

namespace Elsalix.PowerView.Reporting
{
	/// <summary>
	/// Implementation StiGlobalizationManager for localize the data panel (dictionary data) in window designer
	/// </summary>
	public class CUSTOMSUBREPORTGlobalizationManager : Stimulsoft.Report.IStiGlobalizationManager, Stimulsoft.Report.IStiGlobalizationManagerList 
	{
		#region IStiGlobalizationManagerList Members

		/// <summary>
		/// Returns names of globalized texts
		/// </summary>
		/// <returns>Names of globalized texts</returns>
		public string[] GetTextGlobalizedNames()
		{
			// Only these dictionary names are translated in subreports; each must have a key in
			// the resource file named by basename.
			return new string[]{"Avg","Max","Measurement","Min"};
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
			// A missing key gives null, and a missing resource file makes the resource manager
			// throw.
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
		/// Creates a new instance of type CUSTOMSUBREPORTGlobalizationManager
		/// </summary>
		/// <param name="basename">Base name of manager</param>
		/// <param name="culture">The current culture</param>
		public CUSTOMSUBREPORTGlobalizationManager(string basename, CultureInfo culture)
		{
            // Resources are looked up in the assembly that holds this class, so basename must name
            // a resource embedded in it.
            this.nativeManager = new ResourceManager(basename, Assembly.GetExecutingAssembly());            
            this.culture = culture;
		}
		#endregion

	}
}
