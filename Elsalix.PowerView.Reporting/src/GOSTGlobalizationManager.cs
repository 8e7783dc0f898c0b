using System;
using System.Reflection;
using System.Resources;
using System.Drawing.Design;
using System.Globalization;

namespace Elsalix.PowerView.Reporting
{
	/// <summary>
	/// Implementation StiGlobalizationManager for localize the data panel (dictionary data) in window designer
	/// </summary>
	public class GOSTGlobalizationManager : Stimulsoft.Report.IStiGlobalizationManager, Stimulsoft.Report.IStiGlobalizationManagerList 
	{
		#region IStiGlobalizationManagerList Members

		/// <summary>
		/// Returns names of globalized texts
		/// </summary>
		/// <returns>Names of globalized texts</returns>
		public string[] GetTextGlobalizedNames()
		{
			// Each name must match a key in the GOST resource file given by basename; a name not
			// in this list is never offered for translation in the designer.
			return new string[]{"_001LtTsub02","_001LtTsub3","_02LtTsub05","_02LtTsub6","_05LtTsub1","_05LtTsub2","_05LtTsub3","_101MeasResuOf","_102MeasTranElec","_103MarkDataOn","_10Appe","_180LtTsub","_1LtTsub5","_1LtTsub6","_1LtTsub7","_1TestIsRequ","_1TestPoinData","_20LtTsub60","_20LtTsub61","_20LtTsub62","_2MeasPeri","_2TestObje","_3IdenDataOf","_3VTPassData","_4ResuOfThe","_4TestDate","_5Conc","_5LtTsub20","_5LtTsub21","_5LtTsub22","_5TestMeth","_5U0","_60LtTsub180","_6TestCond","_7ListOfMeas","_8ErroMagrOf","_9Conc","AccrCertNo","AccuClas","ActiPoweSubiW","ActuValu","AddiTempErroAddT","Address","Address1","AlloLimi","AlloValu","AlloValu1","AmbiTempT","AmbiTempTC","Appe1ToTest","Appe2ToTest","Appe3ToElec","ApprBy","AtmoPresKPa","BasiErroBasi","CurrA","Date202","dated","Description","Designation","DesiPC","Dips","DuraOfVoltDip","DuraOfVoltInte","DuraOfVoltSwel","Email","End","Evaluation","FactNumb","FactOfANth","FreqDevi","FullName","GrosPoweSsubVA","InstForMeasEE","InstSForMeas","InteOfMeasTime","IssuOn202","ItemNo","LegaAddr","LimiOfTheTota","LocaDesiOnThe","LongFlic","MainFreqHz","MarkDataOnA","MaxDuraS","MaxiLoadMode","maximum","MeasAccu","MeasPeri1","MeasResu","MeasResu1","MeasResu2","MeasTranElecLoad","MeasUnce","Measurement","MeasValu","MIDesc","MiniLoadMode","minimum","MIOperCond","MIType","n","Name","NameOfMeasIndi","NameOfSuppCent","NumbOfMarkData","NumbOfTheVeri","PermLoadValu25","Phonefax","PoweCent","PoweFact","PQADesi","PsubLTsub","PsubLTsub1","PsubSTsub","Quantity","RateFullPoweSn","RateVoltOfThe","RateVoltOfThe1","ReacPoweQsubVar","RelaHumi","ResiVoltUOf","ResiVoltUOf1","SeriNo","ShorFlic","Standardvalue","StanValu","Start","SuppVoltV","Swells","TestEngi","TestHaveBeenCarr","TestRepoNo","TestTech","ThreAppaPoweSsub","TL","TminTmax","TotaFactOfHarm","Transients","Tsub05","Tsub1sub","Tsub1sub1","Tsub2sub","Tsub2sub1","Tsub2subsupIIsup","Tsub2subsupIsup","Type","UsubpPSTsub","UsubpUsub","UsubpUsub1","UsubpUsub2","ValiUnti202","Valuation","VeriDate","VoltAsymCoefBy","VoltAsymCoefBy1","VoltDevi","VoltV","VTLoadValuComp","WindConnScheSymb","ReleaseDate","Number","Naming","OverVoltUOf","IsIssuOn202"};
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
		/// Creates a new instance of type GOSTGlobalizationManager
		/// </summary>
		/// <param name="basename">Base name of manager</param>
		/// <param name="culture">The current culture</param>
		public GOSTGlobalizationManager(string basename, CultureInfo culture)
		{
            // Resources are looked up in the assembly that holds this class, so basename must name
            // a resource embedded in it.
            this.nativeManager = new ResourceManager(basename, Assembly.GetExecutingAssembly());            
            this.culture = culture;
		}
		#endregion

	}
}
