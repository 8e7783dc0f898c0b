/*
 * Lets the user edit the general recorder's settings and start or stop the recorder. The controls
 * are bound through bsSettings to a ProjectUIF_PARAMS object, and two controllers carry out the
 * start and stop requests. The constructor sets up the value conversions for the radio buttons and
 * the start date, and hooks up the controllers' callbacks. OnLoad swaps the panel1 placeholder for
 * the options control, fills the profile, interval and duration combos, and adds Format/Parse
 * handlers that convert between the stored strings and ComboboxItem entries. Changing the profile
 * reloads intervals and durations, and changing the interval reloads durations, keeping the
 * earlier choice by value where it still exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common;
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Xml.Settings;


namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    internal class GeneralRecorderUC : RecorderUC
    {
        /// <summary>
        /// The finished callbacks of both controllers are set to this control's handlers in the
        /// constructor, so every start or stop outcome comes back through RecordStart_* or
        /// RecordStop_*.
        /// </summary>
        private readonly StartRecorderController _startRecorderController;
        private readonly StopRecorderController _stopRecorderController;
        private readonly GeneralRecorderOptionsBase _generalRecorderOptions;
        /// <summary>
        /// Binding property names, used both when the bindings are created in InitializeComponent
        /// and when they are looked up to attach Format/Parse handlers.
        /// </summary>
        private const string LBL_Value = "Value";
        private const string LBL_SelectedItem = "SelectedItem";
        private const string LBL_Checked = "Checked";

        private readonly GeneralRecorderSupportedSettings _supportedSettings;
        private readonly IRecorderStatusContainer _recorderStatus;
        private readonly IGeneralRecorderSettings _recorderSettings;

        private IContainer components;
        private GroupBox groupBox1;
        private DateTimePicker dtStartDate;
        private RadioButton rbTimeTrigger;
        private RadioButton rbManual;
        private GroupBox groupBox2;
        public BindingSource bsSettings;
        private Button btnStartRecorder;
        private Button btnStop;
        private FlowLayoutPanel flowLayoutPanel1;
        private ComboBox cbInterval;
        private ComboBox cbDuration;
        private ComboBox cbProfile;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private Panel panel1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;

        /// <summary>
        /// Backing list for cbDuration. CbIntervalOnSelectedIndexChanged refills this same instance
        /// in place instead of creating a new one.
        /// </summary>
        private readonly BindingList<object> _durations = new BindingList<object>();


        public GeneralRecorderUC(IGeneralRecorderSettings generalRecorderSettings, GeneralRecorderOptionsBase generalRecorderOptionsBase, GeneralRecorderSupportedSettings supportedSettings, IRecorderStatusContainer recorderStatus, StartRecorderController startRecorderController, StopRecorderController stopRecorderController)
        {
            InitializeComponent();
            // These bindings push their values when the page is added, before OnLoad runs.
            rbManual.DataBindings[LBL_Checked].Format += delegate (object s, ConvertEventArgs e)
            {
                // General_Manual is held as a string. "1" shows rbManual checked, and any other
                // string shows it unchecked.
                e.Value = e.Value.ToString() == "1";
            };

            rbManual.DataBindings[LBL_Checked].Parse += delegate (object s, ConvertEventArgs e)
            {
                e.Value = ((bool)e.Value) ? "1" : "0";
            };

            // rbTimeTrigger is bound to the same General_Manual field with the mapping reversed.
            // With "1" or "0" exactly one button shows checked; with any other string both show
            // unchecked.
            rbTimeTrigger.DataBindings[LBL_Checked].Format += delegate (object s, ConvertEventArgs e)
            {

                e.Value = e.Value.ToString() == "0";
            };

            rbTimeTrigger.DataBindings[LBL_Checked].Parse += delegate (object s, ConvertEventArgs e)
            {
                // When the two buttons toggle they write the same value: checking rbTimeTrigger
                // writes "0", and unchecking rbManual also writes "0".
                e.Value = ((bool)e.Value) ? "0" : "1";
            };

            dtStartDate.DataBindings[LBL_Value].Format += delegate (object s, ConvertEventArgs e)
            {
                // ConvertTimeStructure turns the stored start time into the picker's DateTime, and
                // the Parse handler below rebuilds it with GetTimeStructure.
                e.Value = e.Value.ConvertTimeStructure();
            };

            dtStartDate.DataBindings[LBL_Value].Parse += delegate (object s, ConvertEventArgs e)
            {
                e.Value = GetTimeStructure((DateTime)e.Value);
            };
            _generalRecorderOptions = generalRecorderOptionsBase;
            _recorderSettings = generalRecorderSettings;
            _supportedSettings = supportedSettings;
            _recorderStatus = recorderStatus;
            _startRecorderController = startRecorderController;
            _stopRecorderController = stopRecorderController;

            // All four callbacks begin with OnProgress_Stopped, which ends the progress state
            // begun in btnStartRecorder_Click or btnStop_Click.
            _startRecorderController.FinishedCallbackSuccess = RecordStart_Success;
            _startRecorderController.FinishedCallbackError = RecordStart_Error;
            _stopRecorderController.FinishedCallbackSuccess = RecordStop_Success;
            _stopRecorderController.FinishedCallbackError = RecordStop_Error;
        }

        // private methods

        private static START_TIME GetTimeStructure(DateTime date)
        {
            // Each field becomes an unpadded string, so 9 o'clock gives hour "9". Only seconds use
            // the invariant scientific format: 5 becomes "5E+000" and 45 becomes "4.5E+001".
            return new START_TIME
            {
                year = date.Year.ToString(),
                month = date.Month.ToString(),
                day = date.Day.ToString(),
                hour = date.Hour.ToString(),
                min = date.Minute.ToString(),
                sec = date.Second.ToString(
                    "0.###E+000",
                    CultureInfo.InvariantCulture
                )
            };
        }

        // events

        private void RecordStop_Success(RecorderStatusInfo obj)
        {
            OnProgress_Stopped();
            OnReceivedStatusSuccess(this, new RecorderTextEventArgs(Localization.GetString("UpdaterDone")));
        }

        private void RecordStop_Error(StopRecorderControllerErrorParams errorInfo)
        {
            OnProgress_Stopped();
            OnReceivedStatusError(
                this,
                new RecorderTextEventArgs(Localization.GetString("RemConfErrorCannotChange"))
            );
        }

        private void RecordStart_Success(RecorderStatusInfo info)
        {
            OnProgress_Stopped();
            OnReceivedStatusSuccess(this, new RecorderTextEventArgs(Localization.GetString("UpdaterDone")));
        }

        private void RecordStart_Error(StartRecorderControllerErrorParams errorInfo)
        {
            OnProgress_Stopped();
            string message = Localization.GetString("RemConfErrorCannotChange");
            // When the card is full, the localized cause is added after ". " to the general
            // failure text.
            if (errorInfo.ErrorInfo == StartRecorderControllerErrorParams.ErrorInfoEnum.SD_CARD_FULL)
            {
                message += $". {Localization.GetString("RecordStopCauseSDCardFull")}";
            }
            OnReceivedStatusError(
                this,
                new RecorderTextEventArgs(message)
            );
        }

        private void btnStartRecorder_Click(object sender, EventArgs e)
        {
            // Manual mode starts at once. In time-trigger mode the chosen start time must first be
            // later than now.
            if (rbManual.Checked)
            {
                OnProgress_Started($"{Localization.GetString("GeneralRecorder")} {Localization.GetString("StartingNoCaps")}");
                _startRecorderController.Start();
            }
            else
            {
                // A start time equal to or earlier than the current clock shows an error and
                // returns before any progress is started.
                if (dtStartDate.Value.CompareTo(DateTime.Now) <= 0)
                {
                    MessageBox.Show(
                        Localization.GetString("InvalidDateErrorDescription"),
                        Localization.GetString("Error"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand
                    );
                    return;
                }

                OnProgress_Started($"{Localization.GetString("GeneralRecorder")} {Localization.GetString("StartingNoCaps")}");
                _startRecorderController.Start();
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Stopping asks for no confirmation. Progress starts first, and the stop controller's
            // callback ends it.
            OnProgress_Started($"{Localization.GetString("GeneralRecorder")} {Localization.GetString("StoppingNoCaps")}");
            _stopRecorderController.Start();
        }

        public override string RecorderName => "NodeGeneral";

        public override void UpdateRecorderStatusInfo(RecorderStatusInfo recorderStatus)
        {
            // There are three states. Ready to start enables Start, but the settings group and
            // Start still depend on the transient recorder. Ready to stop enables only Stop and
            // locks the settings. Any other state disables both buttons but leaves the settings
            // editable.
            if (_recorderStatus.GeneralRecorderStatus.IsReadyToStart(recorderStatus))
            {
                btnStop.Enabled = false;
                btnStartRecorder.Enabled = true;
                groupBox2.Enabled = true;
                // If the transient recorder is running (ready to stop), the settings group is
                // locked even though the general recorder could start.
                if (_recorderStatus.TransientRecorderStatus.IsReadyToStart(recorderStatus))
                {
                    groupBox2.Enabled = true;
                }
                else if (_recorderStatus.TransientRecorderStatus.IsReadyToStop(recorderStatus))
                {
                    groupBox2.Enabled = false;
                }

                // A nonzero TransientsStatus overrides the checks above and also blocks Start.
                if (recorderStatus.TransientsStatus != 0)
                {
                    groupBox2.Enabled = false;
                    btnStartRecorder.Enabled = false;
                }
            }
            else if (_recorderStatus.GeneralRecorderStatus.IsReadyToStop(recorderStatus))
            {
                btnStop.Enabled = true;
                btnStartRecorder.Enabled = false;
                groupBox2.Enabled = false;
            }
            else
            {
                btnStop.Enabled = false;
                btnStartRecorder.Enabled = false;
                groupBox2.Enabled = true;
            }
        }

        public override void UpdateDataSource(ProjectUIF_PARAMS projectUifParams)
        {
            // Swapping the data source rebinds every control on this page, and the options control
            // is given the same object so both edit one settings instance.
            this.bsSettings.DataSource = projectUifParams;
            _generalRecorderOptions.UpdateDataSource(projectUifParams);
        }

        protected override void OnLoad(EventArgs args)
        {
            base.OnLoad(args);
            // Mono lays out no pending layout when the page is added; panel1's place is read below.
            PerformLayout();
            groupBox2.PerformLayout();

            // panel1 only marks a position. It is taken out of the layout and
            // _generalRecorderOptions is placed at its location.
            layoutControl1.Controls.Remove(panel1);
            Point location = panel1.Location;

            _generalRecorderOptions.Location = location;
            layoutControl1.Controls.Add(_generalRecorderOptions);

            cbProfile.DataSource = _recorderSettings.GetProfileItems();
            cbDuration.DataSource = _durations;
            // Before any interval is known, durations are loaded with interval -1 and
            // ProfileEnum.Null. Items are added after the DataSource is set, so the BindingList
            // tells the combo about them.
            _durations.AddRange(_recorderSettings.GetDurationItems(-1, ProfileEnum.Null));
            InitIntervals(ProfileEnum.Null);


            //setiranje na combo boxovite da ne se vidat ako ne se podrzani
            cbDuration.Visible = _supportedSettings.IsDurationSupported();

            // Unsupported combos stay bound and filled but are hidden.
            cbProfile.Visible = _supportedSettings.IsProfileSettingSupported();

            // Format swaps the stored value for the ComboboxItem with the same string form, and
            // Parse writes that item's Value back as a string.
            cbDuration.DataBindings[LBL_SelectedItem].Format += Duration_OnFormat;

            cbDuration.DataBindings[LBL_SelectedItem].Parse += delegate (object s, ConvertEventArgs e)
            {
                // If the selection is null, reading .Value throws. The exception is caught and
                // e.Value passes through unchanged.
                try
                {
                    e.Value = ((ComboboxItem)(e.Value)).Value.ToString();
                }
                catch (Exception)
                {
                }
            };

            // Attached here, after the first fill, so that picking an interval reloads the
            // duration list.
            cbInterval.SelectedValueChanged += CbIntervalOnSelectedIndexChanged;

            cbInterval.DataBindings[LBL_SelectedItem].Format += Interval_OnFormat;

            cbInterval.DataBindings[LBL_SelectedItem].Parse += delegate (object s, ConvertEventArgs e)
            {
                e.Value = ((ComboboxItem)(e.Value)).Value.ToString();
            };


            // Replaces the design-time minimum with the time of loading. The click handler still
            // compares against the clock at the moment of the click.
            dtStartDate.MinDate = DateTime.Now;

            // Without profile support, cbProfile gets no Format/Parse or change handler, and its
            // binding keeps the default conversion.
            if (_supportedSettings.IsProfileSettingSupported())
            {

                // Format за вајалка вредност за прикажување во databounded комбоох (index)
                cbProfile.DataBindings[LBL_SelectedItem].Format += Profile_OnFormat;

                //Format за вајалка вредност за запишување во databounded комбоох (value)
                cbProfile.DataBindings[LBL_SelectedItem].Parse += delegate (object s, ConvertEventArgs e)
                {
                    e.Value = ((ComboboxItem)(e.Value)).Value.ToString();
                };
                cbProfile.SelectedValueChanged += cbProfile_SelectedValueChanged;
            }
            // The settings were pushed before the lists and handlers above were in place.
            bsSettings.ResetBindings(false);
        }

        private void CbIntervalOnSelectedIndexChanged(object sender, EventArgs e)
        {
            // If cbProfile has no ComboboxItem selected, ProfileEnum.Null is used for the duration
            // lookup.
            var selectedProfile =
                (ProfileEnum?)((cbProfile.SelectedItem as ComboboxItem)?.Value) ?? ProfileEnum.Null;
            var selectedInterval = ((ComboboxItem)cbInterval.SelectedItem).Value;
            // The interval's Value is passed through its string form to int.Parse.
            var newDurations = _recorderSettings.GetDurationItems(int.Parse(selectedInterval.ToString()), selectedProfile);

            // The previous duration is kept before the list is cleared, because clearing changes
            // cbDuration's selection.
            var currentDuration = cbDuration.SelectedItem;
            _durations.Clear();
            _durations.AddRange(newDurations);

            cbDuration.DataSource = _durations;

            // The match is by Value. For example, if the old duration's value is missing from the
            // new list, the first entry is selected.
            var currentSelectedDuration = FindByValue(cbDuration, currentDuration);
            if (currentSelectedDuration == null)
            {
                cbDuration.SelectedItem = (cbDuration.DataSource as BindingList<object>).First();
            }
            else
            {
                var selected =
                    _durations.FirstOrDefault(x => (int)((ComboboxItem)x).Value == (int)currentSelectedDuration.Value);
                cbDuration.SelectedItem = selected;
            }

            // Pushes the chosen duration into General_Duration at once instead of waiting for the
            // next change notification.
            cbDuration.DataBindings[LBL_SelectedItem].WriteValue();
        }

        private void InitIntervals(ProfileEnum profile)
        {
            // Replaces the interval list with the items for the given profile. cbInterval's
            // selection then follows the new list.
            cbInterval.DataSource = _recorderSettings.GetIntervalItems(profile);
        }

        private void Profile_OnFormat(object sender, ConvertEventArgs convertEventArgs)
        {
            // If no item's string form matches, the raw stored value is left in place.
            // Interval_OnFormat and Duration_OnFormat below follow the same rule.
            foreach (ComboboxItem item in cbProfile.Items)
            {
                if (item.Value.ToString() == convertEventArgs.Value.ToString())
                {
                    convertEventArgs.Value = item;
                    break;
                }
            }
        }

        private void Interval_OnFormat(object sender, ConvertEventArgs convertEventArgs)
        {

            foreach (ComboboxItem item in cbInterval.Items)
            {
                if (item.Value.ToString() == convertEventArgs.Value.ToString())
                {
                    convertEventArgs.Value = item;
                    break;
                }
            }

        }

        private void Duration_OnFormat(object sender, ConvertEventArgs convertEventArgs)
        {
            foreach (ComboboxItem item in cbDuration.Items)
            {
                if (item.Value.ToString() == convertEventArgs.Value.ToString())
                {
                    convertEventArgs.Value = item;
                    break;
                }
            }
        }

        /// <summary>
        /// The interval and duration chosen before the profile change are restored by value if they
        /// appear in the new lists. Otherwise the lists' own default selection stays.
        /// </summary>
        private void cbProfile_SelectedValueChanged(object sender, EventArgs e)
        {
            ComboboxItem currentSelectedInterval = cbInterval.SelectedItem as ComboboxItem;
            var currentSelectedProfile = (ProfileEnum)((ComboboxItem)cbProfile.SelectedItem).Value;

            InitIntervals(currentSelectedProfile);

            var currentDuration = cbDuration.SelectedItem;
            ComboboxItem shownInterval = cbInterval.SelectedItem as ComboboxItem;
            if (shownInterval != null)
            {
                // This assigns a fresh list rather than _durations. The next interval change
                // points cbDuration back at _durations.
                cbDuration.DataSource = _recorderSettings.GetDurationItems(
                    Convert.ToInt32(shownInterval.Value),
                    currentSelectedProfile
                );
            }

            ComboboxItem selectedDuration = null;
            if (currentDuration != null)
            {
                selectedDuration = FindByValue(cbDuration, currentDuration);
            }

            if (selectedDuration != null)
            {
                cbDuration.SelectedItem = selectedDuration;
            }

            ComboboxItem selectedInterval = null;
            if (currentSelectedInterval != null)
            {
                // Setting cbInterval.SelectedItem can raise SelectedValueChanged, which runs
                // CbIntervalOnSelectedIndexChanged and reloads durations again.
                selectedInterval = FindByValue(cbInterval, currentSelectedInterval);
            }

            if (selectedInterval != null)
            {
                cbInterval.SelectedItem = selectedInterval;
            }
        }

        /// <summary>
        /// value must be a ComboboxItem. Values are compared with Equals, so a boxed int 10 matches
        /// another boxed int 10 but not the string "10".
        /// </summary>
        private static ComboboxItem FindByValue(ComboBox comboBox, object value)
        {

            return comboBox.Items.Cast<ComboboxItem>().FirstOrDefault(item => item.Value.Equals(((ComboboxItem)value).Value));

        }

        /// <summary>
        /// Disposes the components container, including bsSettings, before the base control cleans
        /// up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and the bindings to ProjectUIF_PARAMS (General_StartTime,
        /// General_Manual, General_Duration, Profile, General_Interval). Only cbDuration writes
        /// back on property change; the others use the default update mode.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GeneralRecorderUC));
            groupBox1 = new GroupBox();
            dtStartDate = new DateTimePicker();
            bsSettings = new BindingSource(components);
            rbTimeTrigger = new RadioButton();
            rbManual = new RadioButton();
            groupBox2 = new GroupBox();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            panel1 = new Panel();
            cbDuration = new ComboBox();
            cbProfile = new ComboBox();
            cbInterval = new ComboBox();
            Root = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            btnStop = new Button();
            btnStartRecorder = new Button();
            flowLayoutPanel1 = new FlowLayoutPanel();
            groupBox1.SuspendLayout();
            ((ISupportInitialize)bsSettings).BeginInit();
            groupBox2.SuspendLayout();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)Root).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            ((ISupportInitialize)layoutControlItem4).BeginInit();
            ((ISupportInitialize)layoutControlItem3).BeginInit();
            flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(dtStartDate);
            groupBox1.Controls.Add(rbTimeTrigger);
            groupBox1.Controls.Add(rbManual);
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // dtStartDate
            // 
            resources.ApplyResources(dtStartDate, "dtStartDate");
            dtStartDate.DataBindings.Add(new Binding(LBL_Value, bsSettings, "General_StartTime", true));
            dtStartDate.Format = DateTimePickerFormat.Custom;
            dtStartDate.MinDate = new DateTime(2013, 9, 30, 0, 0, 0, 0);
            dtStartDate.Name = "dtStartDate";
            dtStartDate.ShowUpDown = true;
            // 
            // bsSettings
            // 
            bsSettings.DataSource = typeof(ProjectUIF_PARAMS);
            // 
            // rbTimeTrigger
            // 
            resources.ApplyResources(rbTimeTrigger, "rbTimeTrigger");
            rbTimeTrigger.DataBindings.Add(new Binding(LBL_Checked, bsSettings, "General_Manual", true));
            rbTimeTrigger.Name = "rbTimeTrigger";
            rbTimeTrigger.TabStop = true;
            rbTimeTrigger.UseVisualStyleBackColor = true;
            // 
            // rbManual
            // 
            resources.ApplyResources(rbManual, "rbManual");
            rbManual.DataBindings.Add(new Binding(LBL_Checked, bsSettings, "General_Manual", true));
            rbManual.Name = "rbManual";
            rbManual.TabStop = true;
            rbManual.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            resources.ApplyResources(groupBox2, "groupBox2");
            groupBox2.Controls.Add(layoutControl1);
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(panel1);
            layoutControl1.Controls.Add(cbDuration);
            layoutControl1.Controls.Add(cbProfile);
            layoutControl1.Controls.Add(cbInterval);
            resources.ApplyResources(layoutControl1, "layoutControl1");
            layoutControl1.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            layoutControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = Root;
            // 
            // panel1
            // 
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // cbDuration
            // 
            cbDuration.DataBindings.Add(new Binding(LBL_SelectedItem, bsSettings, "General_Duration", true, DataSourceUpdateMode.OnPropertyChanged));
            cbDuration.DropDownStyle = ComboBoxStyle.DropDownList;
            cbDuration.FormattingEnabled = true;
            resources.ApplyResources(cbDuration, "cbDuration");
            cbDuration.Name = "cbDuration";
            // 
            // cbProfile
            // 
            cbProfile.DataBindings.Add(new Binding(LBL_SelectedItem, bsSettings, "Profile", true));
            cbProfile.DropDownStyle = ComboBoxStyle.DropDownList;
            cbProfile.FormattingEnabled = true;
            resources.ApplyResources(cbProfile, "cbProfile");
            cbProfile.Name = "cbProfile";
            // 
            // cbInterval
            // 
            cbInterval.DataBindings.Add(new Binding(LBL_SelectedItem, bsSettings, "General_Interval", true));
            cbInterval.DropDownStyle = ComboBoxStyle.DropDownList;
            cbInterval.FormattingEnabled = true;
            resources.ApplyResources(cbInterval, "cbInterval");
            cbInterval.Name = "cbInterval";
            // 
            // Root
            // 
            Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                layoutControlItem1,
                layoutControlItem2,
                layoutControlItem4,
                layoutControlItem3});
            Root.Name = "Root";
            Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            Root.Size = new Size(364, 251);
            Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = cbProfile;
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(364, 25);
            resources.ApplyResources(layoutControlItem1, "layoutControlItem1");
            layoutControlItem1.TextSize = new Size(41, 13);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = cbInterval;
            layoutControlItem2.Location = new Point(0, 25);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new Size(364, 25);
            resources.ApplyResources(layoutControlItem2, "layoutControlItem2");
            layoutControlItem2.TextSize = new Size(41, 13);
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = panel1;
            layoutControlItem4.Location = new Point(0, 75);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new Size(364, 176);
            layoutControlItem4.TextSize = new Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = cbDuration;
            layoutControlItem3.Location = new Point(0, 50);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new Size(364, 25);
            resources.ApplyResources(layoutControlItem3, "layoutControlItem3");
            layoutControlItem3.TextSize = new Size(41, 13);
            // 
            // btnStop
            // 
            resources.ApplyResources(btnStop, "btnStop");
            btnStop.Image = Elsalix.PowerView.Analyzer.Properties.Resources.stop_32;
            btnStop.Name = "btnStop";
            btnStop.UseVisualStyleBackColor = true;
            btnStop.Click += btnStop_Click;
            // 
            // btnStartRecorder
            // 
            resources.ApplyResources(btnStartRecorder, "btnStartRecorder");
            btnStartRecorder.Image = Elsalix.PowerView.Analyzer.Properties.Resources.record_32;
            btnStartRecorder.Name = "btnStartRecorder";
            btnStartRecorder.UseVisualStyleBackColor = true;
            btnStartRecorder.Click += btnStartRecorder_Click;
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Controls.Add(groupBox2);
            flowLayoutPanel1.Controls.Add(groupBox1);
            flowLayoutPanel1.Controls.Add(btnStartRecorder);
            flowLayoutPanel1.Controls.Add(btnStop);
            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // GeneralRecorderUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(flowLayoutPanel1);
            this.Name = "GeneralRecorderUC";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((ISupportInitialize)bsSettings).EndInit();
            groupBox2.ResumeLayout(false);
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)Root).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ((ISupportInitialize)layoutControlItem4).EndInit();
            ((ISupportInitialize)layoutControlItem3).EndInit();
            flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }


    }
}
