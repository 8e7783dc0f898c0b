/*
 * Shows a read-only grid whose four columns bind by field name to Time, F10SValue, F1MinValue and
 * F1MinValuePercent. No data source is set here, so rows appear only once outside code binds one
 * through the public gdc field. InitializeComponent builds the grid and view, hides the editing
 * navigator buttons and adds one custom navigator button wired to the export handler.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.Presentation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Read-only grid bound to Time, F10SValue, F1MinValue and F1MinValuePercent fields.
    /// </summary>
    public class CustomTabularDataPanel : UserControl
    {
        public bool ShowFrequency1MinOver10SDetailed;
        public bool ShowFrequency10SDetailed;
        private IContainer components;
        private MyGridView gridView1;
        public GridColumn gcTime;
        public GridColumn gcValue10s;
        public GridColumn gcValue1min;
        /// <summary>
        /// Public, like the column fields, so the owner can bind data and adjust columns directly.
        /// </summary>
        public MyGridControl gdc;
        public GridColumn gcValue1MinPerc;

        public CustomTabularDataPanel()
        {
            // This must run before any navigator click can reach the handler, because it attaches
            // that handler.
            InitializeComponent();
        }

        private void gdc_EmbeddedNavigator_ButtonClick(object sender, NavigatorButtonClickEventArgs e)
        {
                // Index 0 is the only custom button added in InitializeComponent; adding another
                // custom button before it would move the export to a different button.
                if (e.Button == gdc.EmbeddedNavigator.CustomButtons[0])
                {
                    try
                    {        
                        // The file name is fixed, so every export writes to the same desktop path.
                        gridView1.ExportToXlsx(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Evmeno.xlsx"));

                        // Runs only if ExportToXlsx returned without throwing; both texts come
                        // from localized strings.
                        MessageBox.Show(Localization.GetString("ExportEvmenoOkToDesktop"), Localization.GetString("EvmenoDataExplorerItem"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        // Any export failure, such as the target file being locked, is shown as a
                        // message box instead of escaping the click handler.
                        MessageBox.Show(ex.Message, Localization.GetString("EvmenoDataExplorerItem"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null when the designer adds no container components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs whether or not disposing is true, and it disposes child controls such as the
            // grid.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// BeginInit and EndInit bracket the setup so the grid and view apply their settings
        /// together. Editable is false on the view, so the percent column cannot be edited even
        /// though it sets no ReadOnly flag.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomTabularDataPanel));
            gdc = new MyGridControl();
            gridView1 = new Analyzer.ViewControls.MyGridView();
            gcTime = new DevExpress.XtraGrid.Columns.GridColumn();
            gcValue10s = new DevExpress.XtraGrid.Columns.GridColumn();
            gcValue1min = new DevExpress.XtraGrid.Columns.GridColumn();
            gcValue1MinPerc = new DevExpress.XtraGrid.Columns.GridColumn();
            ((ISupportInitialize)gdc).BeginInit();
            ((ISupportInitialize)gridView1).BeginInit();
            SuspendLayout();
            // 
            // gdc
            // 
            resources.ApplyResources(gdc, "gdc");
            gdc.EmbeddedNavigator.Buttons.Append.Enabled = false;
            gdc.EmbeddedNavigator.Buttons.Append.Visible = false;
            gdc.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            gdc.EmbeddedNavigator.Buttons.Edit.Visible = false;
            gdc.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            gdc.EmbeddedNavigator.Buttons.Remove.Visible = false;
            gdc.EmbeddedNavigator.CustomButtons.AddRange(new NavigatorCustomButton[] { new NavigatorCustomButton((int)resources.GetObject("gdc.EmbeddedNavigator.CustomButtons"), resources.GetString("gdc.EmbeddedNavigator.CustomButtons1")) });
            gdc.EmbeddedNavigator.ButtonClick += new NavigatorButtonClickEventHandler(gdc_EmbeddedNavigator_ButtonClick);
            gdc.MainView = gridView1;
            gdc.Name = "gdc";
            gdc.UseEmbeddedNavigator = true;
            gdc.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView1 });
            // 
            // gridView1
            // 
            gridView1.Appearance.EvenRow.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            gridView1.Appearance.EvenRow.Options.UseBackColor = true;
            gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gcTime, gcValue10s, gcValue1min, gcValue1MinPerc });
            gridView1.GridControl = gdc;
            gridView1.Name = "gridView1";
            gridView1.OptionsBehavior.Editable = false;
            gridView1.OptionsSelection.MultiSelect = true;
            gridView1.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect;
            gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gcTime
            // 
            gcTime.AppearanceCell.BackColor = System.Drawing.SystemColors.Control;
            gcTime.AppearanceCell.Options.UseBackColor = true;
            gcTime.AppearanceCell.Options.UseTextOptions = true;
            gcTime.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gcTime.AppearanceHeader.Options.UseTextOptions = true;
            gcTime.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(gcTime, "gcTime");
            gcTime.DisplayFormat.FormatString = "d";
            gcTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            gcTime.FieldName = "Time";
            gcTime.Name = "gcTime";
            gcTime.OptionsColumn.ReadOnly = true;
            // 
            // gcValue10s
            // 
            gcValue10s.AppearanceCell.Options.UseTextOptions = true;
            gcValue10s.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            gcValue10s.AppearanceHeader.Options.UseTextOptions = true;
            gcValue10s.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(gcValue10s, "gcValue10s");
            gcValue10s.FieldName = "F10SValue";
            gcValue10s.Name = "gcValue10s";
            gcValue10s.OptionsColumn.AllowEdit = false;
            gcValue10s.OptionsColumn.ReadOnly = true;
            // 
            // gcValue1min
            // 
            gcValue1min.AppearanceCell.Options.UseTextOptions = true;
            gcValue1min.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            gcValue1min.AppearanceHeader.Options.UseTextOptions = true;
            gcValue1min.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(gcValue1min, "gcValue1min");
            gcValue1min.FieldName = "F1MinValue";
            gcValue1min.Name = "gcValue1min";
            gcValue1min.OptionsColumn.AllowEdit = false;
            gcValue1min.OptionsColumn.ReadOnly = true;
            // 
            // gcValue1MinPerc
            // 
            gcValue1MinPerc.AppearanceHeader.Options.UseTextOptions = true;
            gcValue1MinPerc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(gcValue1MinPerc, "gcValue1MinPerc");
            gcValue1MinPerc.FieldName = "F1MinValuePercent";
            gcValue1MinPerc.Name = "gcValue1MinPerc";
            // 
            // CustomTabularDataPanel
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(gdc);
            Name = "CustomTabularDataPanel";
            ((ISupportInitialize)gdc).EndInit();
            ((ISupportInitialize)gridView1).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
