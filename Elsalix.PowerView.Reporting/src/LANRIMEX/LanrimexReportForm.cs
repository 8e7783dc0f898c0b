/*
 * A report form that takes the main record from its record provider, derives short-circuit figures
 * from it, and copies them into its settings object when the form loads. The constructor builds
 * the helper settings from the main record and keeps the settings object. OnLoad later reads three
 * values from the helper and writes them into that object.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Common.Logic;

namespace Elsalix.PowerView.Reporting.LANRIMEX
{
    public class LanrimexReportForm : ReportForm
    {
        private readonly LanrimexReportSettings _settings;
        private readonly ShortCurrentReportSettings _reportSettings;
        private IContainer components;

        public LanrimexReportForm()
        {
            InitializeComponent();
        }

        public LanrimexReportForm(IReportRecordProvider recordProvider, object settings, IReportGenerator generator) 
            : base(recordProvider, settings, generator, true)
        {
            PQDataSingleRecord record = recordProvider.GetMainRecord();
            // The helper is built once, here, so OnLoad relies on this constructor; the
            // parameterless one leaves both fields null.
            _reportSettings = new ShortCurrentReportSettings(record);
            // settings must be a LanrimexReportSettings. Any other type throws InvalidCastException
            // here.
            _settings = (LanrimexReportSettings)settings;
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // This runs after base.OnLoad, so these three values are set only once the base load
            // has finished.
            _settings.ReportSettingsMaxLoadCurr = _reportSettings.GetMaxRecordCurrent();
            _settings.ReportSettingsTrafoCapac = _reportSettings.GetMaxApparentPowerEffective();
            _settings.ManuallySetIsc = _reportSettings.GetMaxLoadCurrent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LanrimexReportForm));
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Name = "LanrimexReportForm";
            ResumeLayout(false);
        }
    }
}
