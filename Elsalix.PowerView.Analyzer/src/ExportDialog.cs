/*
 * Runs a modal export dialog where the user picks an export filter, sets the flagged-data and
 * global-interrupt options, and clicks one of three format buttons that records an exporter and
 * closes the form with OK. On load, the options are read from ViewOptions.Display, LoadFilters
 * builds an ExportFilterManipulator, and InitializeComboBox fills the filter combo in list order.
 * The list is seeded with the currently visible measurements filter and is combined with the
 * filter file and the predefined filters. Creating, editing or removing a filter calls SaveFilters
 * and then rebuilds both the manipulator and the combo. After the dialog returns OK, the caller
 * calls GetExportTarget, which asks for a file path and pairs it with the chosen exporter and the
 * filter at the combo index.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Analyzer.WindowsForms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Export;
using Elsalix.PowerView.Presentation.Export.ExporterType;
using Elsalix.PowerView.Presentation.Export.FilterBuilder;
using Elsalix.PowerView.V3.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Dialog for choosing an export filter, the flagged-data and global-interrupt options, and an
    /// output format. Filter and option choices are stored in ViewOptions.Display as they change.
    /// </summary>
    public class ExportDialog : Form
    {
        #region Fields

        /// <summary>
        /// Set by one of the format button handlers just before the form closes. GetExportTarget
        /// reads its file filter and extension and passes it on inside the ExportTarget.
        /// </summary>
        private IExport _exportType;
        /// <summary>
        /// Replaced on every LoadFilters call. Its ListOfFilters.FilterList is the list the combo
        /// mirrors, and every handler indexes it with cbFilter.SelectedIndex.
        /// </summary>
        private ExportFilterManipulator _exportManipulator;
        /// <summary>
        /// This is evaluated once per type, so a change to the filters folder after first use is
        /// not picked up.
        /// </summary>
        private static string FileName { get; } = UserFolders.GetFiltersFolder() + @"\Ftr.pwf";

        // readonly fields
        private readonly ICheckedNodesExportProvider _checkedNodesExportProvider;
        /// <summary>
        /// Used by GetExportTarget both for the suggested file name and as the save dialog's
        /// starting folder. It is empty when the caller passes no path.
        /// </summary>
        private readonly string _path;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Only stores the arguments and builds the controls. Filters are loaded in OnLoad, so
        /// _exportManipulator stays null until the form is shown.
        /// </summary>
        public ExportDialog(ICheckedNodesExportProvider checkedNodesExportProvider, string path = "")
        {
            _checkedNodesExportProvider = checkedNodesExportProvider;
            _path = path;
            InitializeComponent();
        }

        #endregion Constructors

        #region Private Meethods
        /// <summary>
        /// Method is defined for initializing filters combo box
        /// </summary>
        private void InitializeComboBox()
        {
            // Items are added in FilterList order. Do not sort or skip entries, or combo indices
            // stop matching list indices.
            foreach (ExportFilter exportFilter in _exportManipulator.ListOfFilters.FilterList)
            {
                cbFilter.Properties.Items.Add(new FilterItem(exportFilter));
            }

            // Combo positions must equal FilterList positions, because every handler indexes
            // FilterList with cbFilter.SelectedIndex. Setting SelectedIndex raises
            // cbFilter_SelectedIndexChanged, which writes LastExportGuid back to the settings.
            cbFilter.SelectedIndex = GetIndexFromGuid(SettingsHelper<ViewOptions>.Current.Display.LastExportGuid);
        }

        /// <summary>
        /// Each button text is a title, a line break, then a description and a note on
        /// multiple-sheet support. Only the Excel XML button's note says that multiple sheets are
        /// supported.
        /// </summary>
        private void SetFormTexts()
        {
            labelDescriptionExport.Text = Localization.GetString("ExportDialogSelectFilter");
            labelDescriptionFilter.Text = Localization.GetString("ExportDialogDescription");
            commandButton1.Text = Localization.GetString("ExportDialogExcelXmlTitle") + "\n" + Localization.GetString("ExportDialogExcelXmlDescription") + " " + Localization.GetString("ExportDialogMultipleSheetsSupported");
            commandButton2.Text = Localization.GetString("ExportDialogCsvTitle") + "\n" + Localization.GetString("ExportDialogCsvDescription") + " " + Localization.GetString("ExportDialogMultipleSheetsNotSupported");
            commandButton3.Text = Localization.GetString("ExportDialogTabDelimitedTitle") + "\n" + Localization.GetString("ExportDialogTabDelimitedDescription") + " " + Localization.GetString("ExportDialogMultipleSheetsNotSupported");
        }

        /// <summary>
        /// Wired to commandButton1's Click in InitializeComponent, so this is the Excel XML choice.
        /// </summary>
        private void btnExportXlsx_Click(object sender, EventArgs e)
        {
            // DialogResult is set before Close so the caller's ShowDialog returns OK.
            DialogResult = DialogResult.OK;
            _exportType = new ExcelExport();
            Close();
        }

        /// <summary>
        /// Wired to commandButton2 and follows the same order as the Excel handler: mark OK, record
        /// the exporter, then close.
        /// </summary>
        private void btnExportCsv_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            _exportType = new CommaSeparatedExport();
            Close();
        }

        /// <summary>
        /// Wired to commandButton3 and chooses the tab-delimited exporter with the same OK, record,
        /// close order.
        /// </summary>
        private void btnExportTxt_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            _exportType = new TabDelimitedExport();
            Close();
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Call only after the dialog closed with OK. _exportType is assigned only by the three
        /// format buttons, and stays null otherwise.
        /// </summary>
        public ExportTarget GetExportTarget()
        {
            string filePath;
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                // _path serves both as the source of the suggested file name and as the starting
                // folder.
                saveFileDialog.FileName = new FileNamePresenter(_path).FileName;
                saveFileDialog.InitialDirectory = _path;
                // The clicked format supplies both the filter string and the default extension, so
                // the save dialog offers only that format.
                saveFileDialog.Filter = _exportType.FileFilter;
                saveFileDialog.DefaultExt = _exportType.FileExtension;

                // The using block disposes the save dialog only after FileName has been read into
                // filePath.
                DialogResult dialogResult = saveFileDialog.ShowDialog();
                filePath = saveFileDialog.FileName;
                // Cancel or an empty name returns ExportTarget.None before any filter is looked
                // up.
                if (dialogResult == DialogResult.Cancel || string.IsNullOrEmpty(filePath))
                {
                    return ExportTarget.None;
                }
            }

            // This relies on SelectedIndex being at least 0, which GetIndexFromGuid ensures as
            // long as the filter list is not empty.
            ExportFilter selectedFilter = _exportManipulator.ListOfFilters.FilterList[cbFilter.SelectedIndex];

            // The entry at the combo index supplies only the guid. The filter passed on is the one
            // ListOfFilters.GetByGuid returns for that guid.
            ExportFilter exportFilter = _exportManipulator.ListOfFilters.GetByGuid(selectedFilter.Guid);
            // The caller receives the exporter, the confirmed path and the filter together in one
            // ExportTarget.
            return new ExportTarget(_exportType, filePath, exportFilter);
        }

        #endregion Public Methods

        #region Windows Form Designer generated code

        #region filter

        /// <summary>
        /// The validation rule receives the names of all current filters. The null third argument
        /// takes the place of the filter that editFilter_Click passes for editing.
        /// </summary>
        private void createFilter_Click(object sender, EventArgs e)
        {
            using (FilterEditor filterEditor = new FilterEditor(
                new ExportQuantitiesProvider(),
                new CustomFilterValidationRule(_exportManipulator.ListOfFilters.FilterList.Select(x => x.Name).ToList()),
                null))
            {
                // Only an OK result adds the filter and saves the list.
                if (filterEditor.ShowDialog() == DialogResult.OK)
                {
                    SaveNewFilter(filterEditor);
                }
            }
            // The list and combo are rebuilt even when the editor is cancelled. The selection is
            // restored from LastExportGuid rather than moved to the new filter.
            LoadFilters();
            InitializeComboBox();
        }

        /// <summary>
        /// Clears the combo before it replaces the manipulator, so InitializeComboBox must follow
        /// to refill the combo and restore the selection.
        /// </summary>
        private void LoadFilters()
        {
            // The manipulator is recreated on every load, so the currently visible measurements
            // filter always reflects the present node selection.
            cbFilter.Properties.Items.Clear();
            // This is asked from the constructor's provider on every load, not cached.
            ExportFilter currentlyVisibleMeasurementsFilter = _checkedNodesExportProvider.GetCurrentlyVisibleMeasurementsFilter();
            ListOfExportFilters list = new ListOfExportFilters();
            // The seed list holds just this one filter. The manipulator then receives it together
            // with the static filter file path and the predefined filters.
            list.AddOrUpdate(currentlyVisibleMeasurementsFilter);
            _exportManipulator = new ExportFilterManipulator(FileName, list, new PredefinedExportFilters());
        }

        /// <summary>
        /// The editor's filter goes into the in-memory list through AddOrUpdate before SaveFilters
        /// is called, so the save includes it.
        /// </summary>
        private void SaveNewFilter(FilterEditor editor)
        {
            _exportManipulator.ListOfFilters.AddOrUpdate(editor.Filter);
            _exportManipulator.SaveFilters();
        }

        private void editFilter_Click(object sender, EventArgs e)
        {
            // This is reached only at index 1 or above, because cbFilter_SelectedIndexChanged
            // disables this button at index 0.
            ExportFilter editableFilter = _exportManipulator.ListOfFilters.FilterList[cbFilter.SelectedIndex];

            using (FilterEditor filterEditor = new FilterEditor(
                new ExportQuantitiesProvider(),
                new CustomFilterValidationRule(_exportManipulator.ListOfFilters.FilterList.Where(x => x.Name != editableFilter.Name).Select(x => x.Name).ToList()),
                editableFilter))
            {
                // Unlike creating a filter, the reload here runs only on OK. A cancelled edit
                // leaves the list and the combo untouched.
                if (filterEditor.ShowDialog() == DialogResult.OK)
                {
                    SaveModifiedFilter(filterEditor);
                    LoadFilters();
                    InitializeComboBox();
                }
            }
        }

        private void SaveModifiedFilter(FilterEditor editor)
        {
            // This replaces the entry in place at the combo index, so the edited filter keeps its
            // position in the list.
            _exportManipulator.ListOfFilters.FilterList[cbFilter.SelectedIndex] = editor.Filter;
            _exportManipulator.SaveFilters();
        }

        #endregion filter

        #region ExportDialog

        /// <summary>
        /// Base OnLoad runs first so Load subscribers run. Setting Checked from the settings can
        /// raise CheckedChanged, which writes the same value back to the settings.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetFormTexts();
            cbIncludeFlaggedData.Checked = SettingsHelper<ViewOptions>.Current.Display.IncludeFlaggedData;
            ceIncludeGlobalInterrupts.Checked = SettingsHelper<ViewOptions>.Current.Display.IncludeGlobalInterrupts;
            // Global interrupts can be toggled only while flagged data is included. The same rule
            // is applied in cbIncludeFlaggedData_CheckedChanged.
            ceIncludeGlobalInterrupts.Enabled = SettingsHelper<ViewOptions>.Current.Display.IncludeFlaggedData;

            // This must run before InitializeComboBox, which reads _exportManipulator.
            LoadFilters();

            InitializeComboBox();
        }

        private void cbFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The sender is cbFilter, because this handler is wired only to
            // cbFilter.SelectedIndexChanged.
            ComboBoxEdit comboBox = (ComboBoxEdit)sender;
            // Enable the buttons only if the selected item is not the default one (value > 0)
            editFilter.Enabled = comboBox.SelectedIndex > 0;
            btnRemove.Enabled = comboBox.SelectedIndex > 0;
            // Every selection is persisted, so the next dialog reopens on the same filter.
            SettingsHelper<ViewOptions>.Current.Display.LastExportGuid = GetGuidFromIndex(cbFilter.SelectedIndex);
        }
        /// <summary>
        /// Maps a combo index to the guid at the same FilterList position. The result is correct
        /// only while the combo and the list are aligned.
        /// </summary>
        private Guid GetGuidFromIndex(int index)
        {
            return _exportManipulator.ListOfFilters.FilterList[index].Guid;
        }

        /// <summary>
        /// This is the inverse of GetGuidFromIndex. For example, if the stored guid is the third
        /// FilterList entry it returns 2, and if the guid is absent it returns 0.
        /// </summary>
        private int GetIndexFromGuid(Guid guid)
        {
            // FindIndex returns -1 for an unknown or removed guid. In that case the first entry is
            // used instead.
            int index = _exportManipulator.ListOfFilters.FilterList.FindIndex(x => x.Guid == guid);
            if (index < 0)
            {
                index = 0;
            }

            return index;
        }

        /// <summary>
        /// The removal is confirmed first, and any answer other than Yes leaves the filter list
        /// unchanged.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = MessageBox.Show(Resources.ExportDialogRemoveFilter,
                Resources.ExportDialogWarning, MessageBoxButtons.YesNo);
            if (dialogResult != DialogResult.Yes)
            {
                return;
            }

            // The filter is removed by the combo index, so the combo is rebuilt afterwards to keep
            // the positions aligned.
            _exportManipulator.ListOfFilters.Remove(_exportManipulator.ListOfFilters.FilterList.ElementAt(cbFilter.SelectedIndex));
            // The selection was persisted as LastExportGuid, so the guid stored there is the
            // removed filter's. After the reload GetIndexFromGuid cannot find it, and the combo
            // falls back to index 0.
            _exportManipulator.SaveFilters();
            _exportManipulator.LoadFilters();
            LoadFilters();
            InitializeComboBox();
        }

        /// <summary>
        /// Writes the new state to the settings at once and enables the global-interrupt box to
        /// match. The stored global-interrupt value is left as it is while the box is disabled.
        /// </summary>
        private void cbIncludeFlaggedData_CheckedChanged(object sender, EventArgs e)
        {
            var checkbox = (CheckEdit)sender;
            SettingsHelper<ViewOptions>.Current.Display.IncludeFlaggedData = checkbox.Checked;
            ceIncludeGlobalInterrupts.Enabled = SettingsHelper<ViewOptions>.Current.Display.IncludeFlaggedData;
        }

        /// <summary>
        /// Stores the global-interrupt choice in the settings as soon as it changes, with no other
        /// side effect.
        /// </summary>
        private void ceIncludeGlobalInterrupts_CheckedChanged(object sender, EventArgs e)
        {
            var checkbox = (CheckEdit)sender;
            SettingsHelper<ViewOptions>.Current.Display.IncludeGlobalInterrupts = checkbox.Checked;
        }

        /// <summary>
        /// When disposing, this releases the designer container and then lets the base form dispose
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion ExportDialog

        /// <summary>
        /// Builds the layout inside panel1: the filter combo with the edit, create and remove
        /// buttons, the two option checkboxes, the labels, and the three format buttons, each with
        /// its Click or Changed handler wired up.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportDialog));
            labelDescriptionExport = new LabelControl();
            layoutControl1 = new LayoutControl();
            cbIncludeFlaggedData = new CheckEdit();
            btnRemove = new SimpleButton();
            createFilter = new SimpleButton();
            editFilter = new SimpleButton();
            labelDescriptionFilter = new LabelControl();
            commandButton3 = new PSTaskDialog.CommandButton();
            commandButton2 = new PSTaskDialog.CommandButton();
            commandButton1 = new PSTaskDialog.CommandButton();
            cbFilter = new ComboBoxEdit();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem5 = new LayoutControlItem();
            layoutControlItem4 = new LayoutControlItem();
            labelDescription = new LayoutControlItem();
            layoutControlItem7 = new LayoutControlItem();
            layoutControlItem8 = new LayoutControlItem();
            layoutControlItem9 = new LayoutControlItem();
            layoutControlItem10 = new LayoutControlItem();
            layoutControlItem11 = new LayoutControlItem();
            layoutControlItem6 = new LayoutControlItem();
            panel1 = new Panel();
            ceIncludeGlobalInterrupts = new CheckEdit();
            layoutControlItem1 = new LayoutControlItem();
            layoutControlItem2 = new LayoutControlItem();
            layoutControlItem3 = new LayoutControlItem();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)cbIncludeFlaggedData.Properties).BeginInit();
            ((ISupportInitialize)cbFilter.Properties).BeginInit();
            ((ISupportInitialize)ceIncludeGlobalInterrupts.Properties).BeginInit();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)layoutControlItem5).BeginInit();
            ((ISupportInitialize)layoutControlItem4).BeginInit();
            ((ISupportInitialize)labelDescription).BeginInit();
            ((ISupportInitialize)layoutControlItem7).BeginInit();
            ((ISupportInitialize)layoutControlItem8).BeginInit();
            ((ISupportInitialize)layoutControlItem9).BeginInit();
            ((ISupportInitialize)layoutControlItem10).BeginInit();
            ((ISupportInitialize)layoutControlItem11).BeginInit();
            ((ISupportInitialize)layoutControlItem6).BeginInit();
            panel1.SuspendLayout();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            ((ISupportInitialize)layoutControlItem3).BeginInit();
            SuspendLayout();
            // 
            // labelDescriptionExport
            // 
            resources.ApplyResources(labelDescriptionExport, "labelDescriptionExport");
            labelDescriptionExport.Name = "labelDescriptionExport";
            labelDescriptionExport.StyleController = layoutControl1;
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(cbIncludeFlaggedData);
            layoutControl1.Controls.Add(btnRemove);
            layoutControl1.Controls.Add(createFilter);
            layoutControl1.Controls.Add(editFilter);
            layoutControl1.Controls.Add(labelDescriptionFilter);
            layoutControl1.Controls.Add(commandButton3);
            layoutControl1.Controls.Add(commandButton2);
            layoutControl1.Controls.Add(commandButton1);
            layoutControl1.Controls.Add(cbFilter);
            layoutControl1.Controls.Add(labelDescriptionExport);
            layoutControl1.Controls.Add(ceIncludeGlobalInterrupts);
            resources.ApplyResources(layoutControl1, "layoutControl1");
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = layoutControlGroup1;
            // 
            // cbIncludeFlaggedData
            // 
            resources.ApplyResources(cbIncludeFlaggedData, "cbIncludeFlaggedData");
            cbIncludeFlaggedData.Name = "cbIncludeFlaggedData";
            cbIncludeFlaggedData.Properties.Caption = resources.GetString("cbIncludeFlaggedData.Properties.Caption");
            cbIncludeFlaggedData.StyleController = layoutControl1;
            cbIncludeFlaggedData.CheckedChanged += new EventHandler(cbIncludeFlaggedData_CheckedChanged);
            // 
            // btnRemove
            // 
            resources.ApplyResources(btnRemove, "btnRemove");
            btnRemove.Name = "btnRemove";
            btnRemove.StyleController = layoutControl1;
            btnRemove.Click += new EventHandler(btnRemove_Click);
            // 
            // createFilter
            // 
            resources.ApplyResources(createFilter, "createFilter");
            createFilter.Name = "createFilter";
            createFilter.StyleController = layoutControl1;
            createFilter.Click += new EventHandler(createFilter_Click);
            // 
            // editFilter
            // 
            resources.ApplyResources(editFilter, "editFilter");
            editFilter.Name = "editFilter";
            editFilter.StyleController = layoutControl1;
            editFilter.Click += new EventHandler(editFilter_Click);
            // 
            // labelDescriptionFilter
            // 
            resources.ApplyResources(labelDescriptionFilter, "labelDescriptionFilter");
            labelDescriptionFilter.Name = "labelDescriptionFilter";
            labelDescriptionFilter.StyleController = layoutControl1;
            // 
            // commandButton3
            // 
            commandButton3.AutoHeight = true;
            resources.ApplyResources(commandButton3, "commandButton3");
            commandButton3.Name = "commandButton3";
            commandButton3.SmallFont = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            commandButton3.UseVisualStyleBackColor = true;
            commandButton3.Click += new EventHandler(btnExportTxt_Click);
            // 
            // commandButton2
            // 
            commandButton2.AutoHeight = true;
            resources.ApplyResources(commandButton2, "commandButton2");
            commandButton2.Name = "commandButton2";
            commandButton2.SmallFont = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            commandButton2.UseVisualStyleBackColor = true;
            commandButton2.Click += new EventHandler(btnExportCsv_Click);
            // 
            // commandButton1
            // 
            commandButton1.AutoHeight = true;
            commandButton1.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(commandButton1, "commandButton1");
            commandButton1.Name = "commandButton1";
            commandButton1.SmallFont = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            commandButton1.UseVisualStyleBackColor = false;
            commandButton1.Click += new EventHandler(btnExportXlsx_Click);
            // 
            // cbFilter
            // 
            resources.ApplyResources(cbFilter, "cbFilter");
            cbFilter.Name = "cbFilter";
            cbFilter.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines)resources.GetObject("cbFilter.Properties.Buttons")) });
            cbFilter.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            cbFilter.StyleController = layoutControl1;
            cbFilter.SelectedIndexChanged += new EventHandler(cbFilter_SelectedIndexChanged);
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { layoutControlItem5, layoutControlItem4, layoutControlItem1, layoutControlItem2, layoutControlItem3, labelDescription, layoutControlItem7, layoutControlItem8, layoutControlItem9, layoutControlItem10, layoutControlItem11 });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new System.Drawing.Size(509, 458);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = labelDescriptionExport;
            layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            layoutControlItem5.MaxSize = new System.Drawing.Size(485, 28);
            layoutControlItem5.MinSize = new System.Drawing.Size(485, 28);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new System.Drawing.Size(489, 28);
            layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = cbFilter;
            layoutControlItem4.Location = new System.Drawing.Point(0, 28);
            layoutControlItem4.MaxSize = new System.Drawing.Size(224, 24);
            layoutControlItem4.MinSize = new System.Drawing.Size(224, 24);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(224, 26);
            layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // labelDescription
            // 
            labelDescription.Control = labelDescriptionFilter;
            labelDescription.Location = new System.Drawing.Point(0, 102);
            labelDescription.MaxSize = new System.Drawing.Size(485, 28);
            labelDescription.MinSize = new System.Drawing.Size(485, 28);
            labelDescription.Name = "labelDescription";
            labelDescription.Size = new System.Drawing.Size(489, 28);
            labelDescription.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            labelDescription.TextSize = new System.Drawing.Size(0, 0);
            labelDescription.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = editFilter;
            layoutControlItem7.Location = new System.Drawing.Point(224, 28);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Size = new System.Drawing.Size(87, 26);
            layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = createFilter;
            layoutControlItem8.Location = new System.Drawing.Point(311, 28);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Size = new System.Drawing.Size(87, 26);
            layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = btnRemove;
            layoutControlItem9.Location = new System.Drawing.Point(398, 28);
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.Size = new System.Drawing.Size(91, 26);
            layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            layoutControlItem10.Control = cbIncludeFlaggedData;
            layoutControlItem10.Location = new System.Drawing.Point(0, 54);
            layoutControlItem10.Name = "layoutControlItem10";
            layoutControlItem10.Size = new System.Drawing.Size(489, 24);
            layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            layoutControlItem11.Control = ceIncludeGlobalInterrupts;
            layoutControlItem11.Location = new System.Drawing.Point(0, 78);
            layoutControlItem11.Name = "layoutControlItem11";
            layoutControlItem11.Size = new System.Drawing.Size(489, 24);
            layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem11.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = labelDescriptionFilter;
            layoutControlItem6.Location = new System.Drawing.Point(0, 52);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Size = new System.Drawing.Size(485, 17);
            layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem6.TextVisible = false;
            // 
            // panel1
            // 
            panel1.Controls.Add(layoutControl1);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = commandButton1;
            layoutControlItem1.Location = new System.Drawing.Point(0, 130);
            layoutControlItem1.MaxSize = new System.Drawing.Size(485, 102);
            layoutControlItem1.MinSize = new System.Drawing.Size(485, 102);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(489, 102);
            layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = commandButton2;
            layoutControlItem2.Location = new System.Drawing.Point(0, 232);
            layoutControlItem2.MaxSize = new System.Drawing.Size(485, 102);
            layoutControlItem2.MinSize = new System.Drawing.Size(485, 102);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(489, 102);
            layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = commandButton3;
            layoutControlItem3.Location = new System.Drawing.Point(0, 334);
            layoutControlItem3.MaxSize = new System.Drawing.Size(0, 104);
            layoutControlItem3.MinSize = new System.Drawing.Size(1, 104);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(489, 104);
            layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // ceIncludeGlobalInterrupts
            // 
            resources.ApplyResources(ceIncludeGlobalInterrupts, "ceIncludeGlobalInterrupts");
            ceIncludeGlobalInterrupts.Name = "ceIncludeGlobalInterrupts";
            ceIncludeGlobalInterrupts.Properties.Caption = resources.GetString("ceIncludeGlobalInterrupts.Properties.Caption");
            ceIncludeGlobalInterrupts.StyleController = layoutControl1;
            ceIncludeGlobalInterrupts.CheckedChanged += new EventHandler(ceIncludeGlobalInterrupts_CheckedChanged);
            // 
            // ExportDialog
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ExportDialog";
            ShowIcon = false;
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)cbIncludeFlaggedData.Properties).EndInit();
            ((ISupportInitialize)cbFilter.Properties).EndInit();
            ((ISupportInitialize)ceIncludeGlobalInterrupts.Properties).EndInit();
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)layoutControlItem5).EndInit();
            ((ISupportInitialize)layoutControlItem4).EndInit();
            ((ISupportInitialize)labelDescription).EndInit();
            ((ISupportInitialize)layoutControlItem7).EndInit();
            ((ISupportInitialize)layoutControlItem8).EndInit();
            ((ISupportInitialize)layoutControlItem9).EndInit();
            ((ISupportInitialize)layoutControlItem10).EndInit();
            ((ISupportInitialize)layoutControlItem11).EndInit();
            ((ISupportInitialize)layoutControlItem6).EndInit();
            panel1.ResumeLayout(false);
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ((ISupportInitialize)layoutControlItem3).EndInit();
            ResumeLayout(false);
        }

        private IContainer components;
        private LabelControl labelDescriptionExport;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private CheckEdit cbIncludeFlaggedData;
        private SimpleButton btnRemove;
        private SimpleButton createFilter;
        private SimpleButton editFilter;
        private LabelControl labelDescriptionFilter;
        /// <summary>
        /// By their Click wiring, commandButton1 to commandButton3 are the Excel XML, CSV and
        /// tab-delimited buttons, in that order.
        /// </summary>
        public PSTaskDialog.CommandButton commandButton3;
        public PSTaskDialog.CommandButton commandButton2;
        public PSTaskDialog.CommandButton commandButton1;
        private ComboBoxEdit cbFilter;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem5;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem labelDescription;
        private LayoutControlItem layoutControlItem7;
        private LayoutControlItem layoutControlItem8;
        private LayoutControlItem layoutControlItem9;
        private LayoutControlItem layoutControlItem10;
        private LayoutControlItem layoutControlItem6;
        private Panel panel1;
        private CheckEdit ceIncludeGlobalInterrupts;
        private LayoutControlItem layoutControlItem11;

        #endregion Windows Form Designer generated code

        #region Private Nested Classes

        /// <summary>
        /// Combo entry holding a filter's name and guid. ToString supplies the text shown in the
        /// combo.
        /// </summary>
        private sealed class FilterItem
        {
            #region Constructors

            /// <summary>
            /// Constructor is defined for adding filter item in combobox
            /// </summary>
            /// <param name="filter">Filter</param>
            public FilterItem(IExportFilter filter)
            {
                // Only the name and guid are copied, so later changes to the filter object do not
                // show in the combo until it is rebuilt.
                Name = filter.Name;
                Guid = filter.Guid;
            }

            #endregion Constructors

            #region Private Properties

            public string Name { get; private set; }
            public Guid Guid { get; private set; }

            #endregion Private Properties

            #region Public Methods

            public override string ToString()
            {
                return Name;
            }

            #endregion Public Methods
        }

        #endregion Private Nested Classes
    }
}
