/*
 * Builds and displays the report for the Chinese power-quality standard with Stimulsoft. The
 * constructor loads the embedded template once. Callers then feed that same report instance
 * through AddBussinesObjects and AddVariable, and ShowReport opens either the designer or the
 * viewer on it.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Elsalix.PowerView.PQ;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dictionary;
using System.Collections;
using Elsalix.PowerView.Reporting.Chinese.Resources;



namespace Elsalix.PowerView.Reporting.PV.Chinese
{
	public class ReportGenImpl : IReportGenerator
	{
		private bool _showDesigner;
		private readonly StiBusinessObjectToDataSet _converter;
		private readonly StiReport _report;

		
		public ReportGenImpl()
		{
			_converter = new StiBusinessObjectToDataSet();
			var globManager = new GBGlobalizationManager(GBResources.ResourceManager.BaseName, Presentation.Localization.CurrentCulture);
			_report = EmbeddedHelper.LoadReportFrom(PQStandard.CHINESE, globManager);
		}

		public void ShowReport()
		{
			if (_showDesigner)
			{
				_report.Design();
				return;
			}
			_report.Show();
		}

		/// <summary>
		/// The text of info becomes the data set name, so a null info throws before anything is
		/// registered.
		/// </summary>
		public void AddBussinesObjects(object info, IEnumerable<object> objects)
		{
			var dataSet = _converter.ConvertBusinessObjectToDataSet(info.ToString(), objects);
			_report.RegData(dataSet);
		}

		public void AddVariable(IEnumerable<StiVariable> vars)
		{
            _report.Dictionary.Variables.AddRange(vars.ToArray());
		}

		[Conditional("DEBUG")]
		private void SetShowDesignerForDebug()
		{
			_showDesigner = false;
		}
	}
}
