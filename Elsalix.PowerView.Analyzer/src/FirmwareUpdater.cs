/*
 * A Windows Forms dialog that either identifies a connected power-quality instrument or starts a
 * firmware flasher from a package that was already downloaded. In normal mode, Start builds
 * communication parameters from the chosen connection type, port and baud rate, then opens an
 * InstrumentDataProvider and asks it to detect the instrument model. The provider's detected and
 * error events may arrive on another thread, so both handlers marshal to the UI thread. Both
 * handlers then release the provider. In manual mode, Start skips the instrument, extracts the
 * newest matching local archive and launches the flasher found in the extracted folder.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Base;

namespace Elsalix.PowerView.Analyzer
{
    public class FirmwareUpdater : PowerViewBaseForm
    {
        /// <summary>
        /// The flasher executable is looked up by this name inside an extracted package folder.
        /// </summary>
        public const string ExeFile = "FlashMe.exe";

        private readonly PortDetectionFormHelper _portDetection;
        /// <summary>
        /// Stays Unknown until a detection succeeds and the detected model's definition is stored
        /// here.
        /// </summary>
        private PQInstrument _instrument = PQInstrument.Unknown;
        /// <summary>
        /// This field and the provider below belong to one connection attempt and are cleared
        /// together in ShutdownCommunication.
        /// </summary>
        private CommunicationParameters _commParams;
        private InstrumentDataProvider _dataProvider;

        private IContainer components;
        private ComboBox uxConnType;
        private ComboBox uxPorts;
        private Button startButton;
        private ComboBox uxBaudRates;
        private Label statusLabel;
        private ProgressBar progressBar;
        private CheckBox safeMode;
        private PictureBox pictureSafeMode;
        private ToolTip toolTip1;

        public FirmwareUpdater()
        {
            Font = SystemFonts.MessageBoxFont;
            AutoScaleMode = AutoScaleMode.None;

            InitializeComponent();

            safeMode.Text = Localization.GetString("ManualUpgrade");
            Text = VendorInfo.AppNameLong + " " + Localization.GetString("VersionCheckerFormName") + " v" + Application.ProductVersion;
            BackgroundImage = ImageProcessingUtil.ScaleImageByMax(Elsalix.Updater.UpdateForm.ElsalixUpdaterBitmap, Width, Height);
            FormClosing += FirmwareUpdater_FormClosing;

            // The baud rate list holds one entry, the saved port baud rate, so index 0 is the only
            // choice.
            uxBaudRates.Items.Add(SettingsHelper<ViewOptions>.Current.Connection.PortBaudRate.ToString());
            uxBaudRates.SelectedIndex = 0;
            uxBaudRates.SelectedItem = SettingsHelper<ViewOptions>.Current.Connection.PortBaudRate;

            if (components == null)
                components = new Container();

            _portDetection = new PortDetectionFormHelper(new ComboConnectionSelector(components, uxConnType, uxPorts, uxBaudRates));
            _portDetection.ReadyToConnectChanged += _portDetection_ReadyToConnectChanged;
            _portDetection.SelectedConnectionType = SettingsHelper<ViewOptions>.Current.Connection.ConnectionType;

            // The saved port is restored only if it is still in the detected port list; otherwise
            // the combo keeps its own selection.
            if (uxPorts.Items.Contains(SettingsHelper<ViewOptions>.Current.Connection.PortName))
                uxPorts.SelectedItem = SettingsHelper<ViewOptions>.Current.Connection.PortName;

            EnableControls(true);
        }

        private void FirmwareUpdater_FormClosing(object sender, FormClosingEventArgs e)
        {
            ShutdownCommunication();
        }

        private void _portDetection_ReadyToConnectChanged(object sender, EventArgs e)
        {
            // Manual mode needs no connection, so a checked safe mode box enables Start even when
            // no port is ready.
            startButton.Enabled = _portDetection.ReadyToConnect || (safeMode.Checked);
        }

        private void startButton_Click(object sender, EventArgs e)
        {
            EnableControls(false);
            if (!safeMode.Checked)
            {
                try
                {
                    progressBar.Style = ProgressBarStyle.Marquee;
                    statusLabel.Text = Localization.GetString("VersionCheckerConnectingToInstrument");
                    _commParams = GetCommParams();

                    _dataProvider = new InstrumentDataProvider(
                        new PortWrapperFactory(_commParams));
                    _dataProvider.Initialize();
                    if (!_dataProvider.InitSuccess)
                    {
                        // A failed initialization goes through the same error handler as a
                        // detection error, which shows the message, releases the provider and
                        // re-enables the controls. The early return means no event handlers were
                        // attached yet.
                        dataProvider_InstrumentModelError(this, new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.PortError, _dataProvider.State.ToString(), Localization.CommErrorInstrumentProviderInitError.Description));
                        return;
                    }

                    // Handlers are attached before detection starts, so a result raised during
                    // DetectInstrumentModel is still handled.
                    _dataProvider.InstrumentDetected += dataProvider_InstrumentDetected;
                    _dataProvider.InstrumentModelError += dataProvider_InstrumentModelError;

                    _dataProvider.DetectInstrumentModel();
                }
                catch (Exception ex)
                {
                    Log.WriteException(this, ex);
                    // Any exception here, including the NotImplementedException from GetCommParams
                    // for an unknown connection type, is reported as a model recognition error.
                    dataProvider_InstrumentModelError(this, new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.ModelRecog));
                }
            }
            else
            {
                ExecuteManualUpdate();
            }
        }

        /// <summary>
        /// Manualni upgrade
        /// </summary>
        private void ExecuteManualUpdate()
        {
            string destDirPath = UserFolders.GetDownloadedUpdatesFolder();
            // Matches version-named folders such as "v1.2.3", ignoring case.
            Regex searchPattern = new Regex("^v[0-9].[0-9].[0-9]+$", RegexOptions.IgnoreCase);
            FileInfo sourceFile;

            try
            {
                var directories = new DirectoryInfo(destDirPath).GetDirectories().Where(x => searchPattern.IsMatch(x.Name));
                // The most recently written matching folder is chosen. If none matches, First
                // throws and the catch below reports that a manual upgrade is not available.
                DirectoryInfo lastDesc = directories.OrderByDescending(d => d.LastWriteTimeUtc).First();
                // The first file whose name does not contain "A.v" is taken as the package
                // archive.
                sourceFile = lastDesc.GetFiles().FirstOrDefault(x => !x.Name.Contains("A.v"));

                // The extraction target is a subfolder named after the archive. For example,
                // folder v1.2.3 holding pkg.zip gives v1.2.3/pkg.
                destDirPath = lastDesc.FullName + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(sourceFile.Name);
                // The default button is No, so the upgrade continues only on an explicit Yes.
                if (MessageBox.Show(string.Format(Localization.GetString("ManualUpgradeWarning"), Path.GetFileNameWithoutExtension(sourceFile.Name)), Localization.GetString("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;
            }
            catch (Exception ex)
            {
                Elsalix.Updater.LogU.WriteException(this, ex);
                MessageBox.Show(Localization.GetString("ManualUpgradeNotAvailable"), Localization.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            finally
            {
                // The form closes on every way out of this block: when the user declines, when the
                // lookup fails, and before extraction goes ahead.
                Close();
            }

            try
            {
                // Extracts the chosen archive into the folder worked out above. The null argument
                // is passed as the file filter.
                FastZip fastZip = new FastZip();
                fastZip.ExtractZip(sourceFile.FullName, destDirPath,null);
            }
            catch (Exception ex)
            {
                Elsalix.Updater.LogU.WriteException(this, ex);
            }
            StartFlasher(destDirPath);
        }

        /// <summary>
        /// Starts the flasher of an unpacked firmware package, in the package's folder.
        /// </summary>
        internal static void StartFlasher(string packageFolder)
        {
            Process process = new Process();
            // The working directory is the package folder, so relative paths used by the flasher
            // resolve inside the package.
            process.StartInfo.FileName = Path.Combine(packageFolder, ExeFile);
            process.StartInfo.WorkingDirectory = packageFolder;
            process.Start();
        }

        private CommunicationParameters GetCommParams()
        {
            switch (_portDetection.SelectedConnectionType)
            {
                case ConnectionType.UsbSerial:
                    {
                        return new SerialCommunicationParameters(
                            uxPorts.SelectedItem as string,
                            Convert.ToInt32(uxBaudRates.SelectedItem), CommunicationParameters.ByteOrder.LittleEndian);
                    }
                case ConnectionType.Serial:
                    {
                        // When the saved port name contains either driver name, plain serial
                        // parameters are built from the saved settings, including parity and stop
                        // bits. Otherwise USB serial parameters are built from the combo
                        // selections.
                        if (SettingsHelper<ViewOptions>.Current.Connection.PortName.Contains(DriverNamePV.MI2892.ToString()) || SettingsHelper<ViewOptions>.Current.Connection.PortName.Contains(DriverNamePV.MeasurementInstrument.ToString()))
                        {
                            return new SerialCommunicationParameters(
                                SettingsHelper<ViewOptions>.Current.Connection.PortName,
                                SettingsHelper<ViewOptions>.Current.Connection.PortBaudRate,
                                SettingsHelper<ViewOptions>.Current.Connection.PortParity, SettingsHelper<ViewOptions>.Current.Connection.PortStopBits, CommunicationParameters.ByteOrder.LittleEndian, CommunicationParameters.LoggingMode.HexOutputASCIIInput);
                        }
                        else
                        {
                            return new UsbSerialCommunicationParameters(uxPorts.SelectedItem as string,
                            Convert.ToInt32(uxBaudRates.SelectedItem), CommunicationParameters.ByteOrder.LittleEndian);
                        }
                    }
                case ConnectionType.Simulator:
                    {
                        // The simulator needs no port, so an empty name is passed.
                        return new LcdSimulatorCommunicationParameters(string.Empty);
                    }
                default:
                    {
                        throw new NotImplementedException("Connection type " + EnumHelper<ConnectionType>.ToString(_portDetection.SelectedConnectionType) + " not implemented");
                    }
            }
        }

        public PQInstrument Instrument
        {
            get { return _instrument; }
            set { _instrument = value; }
        }

        void dataProvider_InstrumentDetected(object sender, InstrumentDetectedEventArgs e)
        {
            if (InvokeRequired)
            {
                // Re-posts the call to the UI thread and returns, so the code below only ever runs
                // on that thread.
                BeginInvoke(new EventHandler<InstrumentDetectedEventArgs>(dataProvider_InstrumentDetected), sender, e);
                return;
            }
            _instrument = e.InstrumentModel.PQInstrumentDefinition;
            ShutdownCommunication();
            // Setting DialogResult on a form shown with ShowDialog closes it, and the caller can
            // then read Instrument.
            DialogResult = DialogResult.OK;
        }
        void dataProvider_InstrumentModelError(object sender, ParsingErrorEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ParsingErrorEventArgs>(dataProvider_InstrumentModelError), sender, e);
                return;
            }
            MessageBox.Show(
                Localization.GetAndFormat("FwUpdtUnableToConnectMsg", e.ActualErrorType.ToString(), e.AdditionalInfo.ToString(), e.ActualParserState),
                Localization.GetString("DownloadInstrumentDetectionFailed"), MessageBoxButtons.OK, MessageBoxIcon.Error);

            ShutdownCommunication();
            EnableControls(true);
        }

        private void ShutdownCommunication()
        {
            // The null check makes repeated calls harmless. This matters because detection, errors
            // and FormClosing can all call it for the same attempt.
            if (_dataProvider != null)
            {
                // Handlers are detached before Dispose, so a late event from the old provider
                // cannot reach this form.
                _dataProvider.InstrumentDetected -= dataProvider_InstrumentDetected;
                _dataProvider.InstrumentModelError -= dataProvider_InstrumentModelError;

                _dataProvider.Dispose();
                _dataProvider = null;

                _commParams = null;
            }
        }

        private void EnableControls(bool enabled)
        {
            _portDetection.Enabled = enabled;
            uxBaudRates.Enabled = enabled;
            uxConnType.Enabled = enabled;
            uxPorts.Enabled = enabled;

            // The && is evaluated before the ||, so a checked safe mode box enables Start even
            // when enabled is false. For example, enabled=false with safe mode checked gives an
            // enabled button.
            startButton.Enabled = _portDetection.ReadyToConnect && enabled || safeMode.Checked;
            progressBar.Style = enabled ? ProgressBarStyle.Blocks : ProgressBarStyle.Marquee;
            statusLabel.Text = enabled ? Localization.GetString("VersionCheckerHelpInfo") : Localization.GetString("VersionCheckerConnectingToInstrument");

            // Processes pending messages so the disabled controls and marquee bar repaint before
            // the click handler goes on with its blocking work.
            Application.DoEvents();
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Copies the checkbox state into the updater manager's static SafeModeForced flag,
            // then recomputes Start with the same rule as EnableControls.
            Elsalix.Updater.GForgeUpdateManager.SafeModeForced = safeMode.Checked;
            startButton.Enabled = _portDetection.ReadyToConnect && _portDetection.Enabled || safeMode.Checked;
        }

        private void ShowTooltip_MouseHover(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(pictureSafeMode, Localization.GetString("ManualUpgradeTooltip"));
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which also holds the tooltip and the connection
            // selector created in the constructor.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FirmwareUpdater));
            uxConnType = new ComboBox();
            uxPorts = new ComboBox();
            startButton = new Button();
            uxBaudRates = new ComboBox();
            statusLabel = new Label();
            progressBar = new ProgressBar();
            safeMode = new CheckBox();
            pictureSafeMode = new PictureBox();
            toolTip1 = new ToolTip(components);
            ((ISupportInitialize)pictureSafeMode).BeginInit();
            SuspendLayout();
            // 
            // uxConnType
            // 
            uxConnType.DropDownStyle = ComboBoxStyle.DropDownList;
            uxConnType.FormattingEnabled = true;
            resources.ApplyResources(uxConnType, "uxConnType");
            uxConnType.Name = "uxConnType";
            // 
            // uxPorts
            // 
            uxPorts.DropDownStyle = ComboBoxStyle.DropDownList;
            uxPorts.FormattingEnabled = true;
            resources.ApplyResources(uxPorts, "uxPorts");
            uxPorts.Name = "uxPorts";
            // 
            // startButton
            // 
            resources.ApplyResources(startButton, "startButton");
            startButton.ForeColor = Color.Green;
            startButton.Name = "startButton";
            startButton.UseVisualStyleBackColor = true;
            startButton.Click += startButton_Click;
            // 
            // uxBaudRates
            // 
            uxBaudRates.DropDownStyle = ComboBoxStyle.DropDownList;
            uxBaudRates.FormattingEnabled = true;
            resources.ApplyResources(uxBaudRates, "uxBaudRates");
            uxBaudRates.Name = "uxBaudRates";
            // 
            // statusLabel
            // 
            resources.ApplyResources(statusLabel, "statusLabel");
            statusLabel.BackColor = Color.Transparent;
            statusLabel.ForeColor = Color.FromArgb(0, 80, 130);
            statusLabel.Name = "statusLabel";
            // 
            // progressBar
            // 
            resources.ApplyResources(progressBar, "progressBar");
            progressBar.Name = "progressBar";
            // 
            // safeMode
            // 
            resources.ApplyResources(safeMode, "safeMode");
            safeMode.BackColor = Color.Transparent;
            safeMode.Name = "safeMode";
            safeMode.UseVisualStyleBackColor = false;
            safeMode.CheckedChanged += checkBox1_CheckedChanged;
            // 
            // pictureSafeMode
            // 
            pictureSafeMode.BackColor = Color.Transparent;
            pictureSafeMode.Image = Properties.Resources.Help;
            resources.ApplyResources(pictureSafeMode, "pictureSafeMode");
            pictureSafeMode.Name = "pictureSafeMode";
            pictureSafeMode.TabStop = false;
            pictureSafeMode.MouseHover += ShowTooltip_MouseHover;
            // 
            // FirmwareUpdater
            // 
            AutoScaleMode = AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            Controls.Add(pictureSafeMode);
            Controls.Add(safeMode);
            Controls.Add(progressBar);
            Controls.Add(statusLabel);
            Controls.Add(uxConnType);
            Controls.Add(uxBaudRates);
            Controls.Add(uxPorts);
            Controls.Add(startButton);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "FirmwareUpdater";
            ((ISupportInitialize)pictureSafeMode).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
