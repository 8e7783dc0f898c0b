/*
 * Builds communication parameters from the configured connection type, opens an instrument data
 * provider on them and asks it to detect the connected instrument's model, showing a spinning
 * progress bar meanwhile. Init failures, exceptions and model errors are shown as error text on a
 * DownloadProgressBar, and the form stays open. On detection, the instrument is recorded in the
 * known-instruments list by serial number, a background firmware update check may start, and the
 * dialog closes with OK. Provider events are subscribed before detection starts and unsubscribed
 * on model error or when the form closes.
 */
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.RemoteConnection;
using Elsalix.Updater;
using System;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public partial class InstrumentDetectionProgress : PowerViewBaseForm
    {
        /// <summary>
        /// Created in OnLoad and handed to PortWrapperFactory, which the provider uses to open its
        /// connection.
        /// </summary>
        private ICommunicationParameters _myCommParameters;
        /// <summary>
        /// Loaded from the stored known-instruments settings and used to look up and save entries
        /// by serial number.
        /// </summary>
        private readonly KnownInstrumentsManager _knownInstrumentsManager = new KnownInstrumentsManager(Common.SettingsHelper<ViewOptions>.Current.Connection.KnownInstruments);
        /// <summary>
        /// The builder is only created the first time an instrument with an unknown serial number
        /// is detected.
        /// </summary>
        private readonly Lazy<KnownInstrumentBuilder> _knownInstrumentBuilder = new Lazy<KnownInstrumentBuilder>();
        /// <summary>
        /// Closing the form does not dispose this provider, so callers can keep using it and must
        /// release it through DisposeDataProvider.
        /// </summary>
        public V3.Common.Base.InstrumentDataProvider MyInstrumentDataProvider;

        /// <summary>
        /// Stays null unless detection succeeds, so callers should read it only after the dialog
        /// returns OK.
        /// </summary>
        public Instrument.InstrumentProperties InstrumentProperties { get; private set; }

        /// <summary>
        /// Kept in a field so the new-version handler can unsubscribe itself from the same
        /// instance.
        /// </summary>
        private BackgroundUpdate _backgroundUpdate;

        public InstrumentDetectionProgress()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs args)
        {
            base.OnLoad(args);

            try
            {
                //Create communication parameters according to the selected option
                _myCommParameters = new CommParametersFactory(Common.SettingsHelper<ViewOptions>.Current.Connection.ConnectionType).CreateCommunicationParameters();

                //Create provider for downloading data from instrument
                MyInstrumentDataProvider = new V3.Common.Base.InstrumentDataProvider(new PortWrapperFactory(_myCommParameters));
                // Initialize must run before InitSuccess is read.
                MyInstrumentDataProvider.Initialize();

                // On failure an error bar is added and the method returns before handlers are
                // attached or detection starts, so the user can only close the form.
                if (!MyInstrumentDataProvider.InitSuccess)
                {
                    //show error
                    var bar = new DownloadProgressBar();
                    bar.ShowError(Localization.CommErrorInstrumentProviderInitError.Description,
                        Localization.GetString("CommErrorUnknownTroubleshooting"),
                        Localization.GetString("CheckConnectionTroubleshooting"), string.Empty);
                    Controls.Add(bar);
                    return ;
                }

                // This spinning bar is the form's first control, which ShowParsingErrorInfo later
                // casts and reuses.
                Controls.Add(new DownloadProgressBar(ProgressBarType.SpinningProgress,
                    Localization.GetString("DownloadDetectingInstrument"), 0, Resources.Question));
                // Handlers are attached before detection starts so the result event has a
                // listener.
                AttachHandlers();
                MyInstrumentDataProvider.DetectInstrumentModel();
            }
            catch (Exception e)
            {
                //show error
                var bar = new DownloadProgressBar();
                bar.ShowError(Localization.CommErrorConnectionError.Description,
                    Localization.ErrorDetailsUnknown, Localization.ErrorDetailsUnknown, Localization.ErrorDetailsUnknown);
                bar.ShowError(Localization.CommErrorConnectionError.Description, Localization.GetCommErrorInfo(e));
                Controls.Add(bar);
            }
        }

        private void AttachHandlers()
        {
            if (MyInstrumentDataProvider == null)
                return;

            MyInstrumentDataProvider.InstrumentDetected += myInstrumentDataProvider_InstrumentDetected;
            MyInstrumentDataProvider.InstrumentModelError += myInstrumentDataProvider_InstrumentModelError;
        }

        /// <summary>
        /// The event may arrive on a non-UI thread; BeginInvoke re-posts the same arguments to the
        /// UI thread, and the return keeps the body from also running on the raising thread.
        /// </summary>
        private void myInstrumentDataProvider_InstrumentModelError(object sender, ParsingErrorEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ParsingErrorEventArgs>(myInstrumentDataProvider_InstrumentModelError),
                    sender, e);
                return;
            }

            ShowParsingErrorInfo(Localization.GetString("DownloadInstrumentDetectionFailed"),
                e.ActualErrorType, e.ActualParserState, e.AdditionalInfo);
            // After an error, later events from this provider are ignored while the error stays on
            // screen.
            DetachHandlers();
        }

        private void ShowParsingErrorInfo(string errorMessage, ParsingErrorEventArgs.ErrorType errorType, string parserState, string additionalInfo)
        {
            // Relies on the progress bar added in OnLoad being at index 0, since the designer adds
            // no controls.
            var bar = (DownloadProgressBar)Controls[0];
            var errorInfo = Localization.GetParserErrorInfo(Common.EnumHelper<ParsingErrorEventArgs.ErrorType>.ToString(errorType),
                additionalInfo, "");
            bar.ShowError(errorMessage, errorInfo, parserState);
        }

        private void myInstrumentDataProvider_InstrumentDetected(object sender, Instrument.InstrumentDetectedEventArgs e)
        {
            InstrumentProperties = e.InstrumentModel;

            // A null result means this serial number is not yet in the known list.
            KnownInstrument instrument = _knownInstrumentsManager.GetInstrument(InstrumentProperties.PQInstrumentDefinition.SerialNumber);

            //Add known/found instruments to the PowerView remote instruments config
            if (instrument == null)
                instrument = _knownInstrumentBuilder.Value.From(InstrumentProperties.PQInstrumentDefinition);

            // Runs for both existing and newly built entries, so the detected instrument is saved
            // either way.
            _knownInstrumentsManager.UpdateInstrument(instrument);

            // The version combines the extended firmware version with the instrument definition.
            var versionInfo = new VersionInfo(e.InstrumentModel.PQInstrumentDefinition.FirmwareVersionExtended, e.InstrumentModel.PQInstrumentDefinition);
            IUpdateManager updateManager = UpdateManagerFactory.CreateForInstrument(versionInfo);
            if (Common.SettingsHelper<ViewOptions>.Current.Environment.AllowFwVersionNotification)
            {
                _backgroundUpdate = new BackgroundUpdate(updateManager, versionInfo);
                _backgroundUpdate.CheckForUpdates();
                _backgroundUpdate.NewVersionAvailable += UpdateOnNewVersionAvailable;
            }
            
            // Setting DialogResult closes a form shown with ShowDialog and makes the call return
            // OK.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void UpdateOnNewVersionAvailable(object sender, AppVersionEventArgs e)
        {
            // The entry is looked up again so its Notify flag matches what was last stored.
            var instrument = _knownInstrumentsManager.GetInstrument(InstrumentProperties.PQInstrumentDefinition.SerialNumber);
            // Notify is false once the user has chosen not to be told again; the dialog is then
            // skipped but the handler still unsubscribes below.
            if (instrument.Notify)
            {
                using (var win = new WindowWithDisable(new SystemIconProvider(WindowTypeEnum.Info)))
                {
                    win.Title = Localization.GetString("UpdaterNewVersionFoundTitle");
                    win.Content = string.Format(Localization.GetString("FirmwareUpdateNewVersionFound"), e.Version);
                    win.ShowDialog();
                    // The user's choice from the dialog is stored on the entry and saved just
                    // below.
                    instrument.Notify = win.ShowFormNextTime;
                }

                _knownInstrumentsManager.UpdateInstrument(instrument);
            }
            
            // Unsubscribing after the first event means the user is told about a new version at
            // most once per background check.
            _backgroundUpdate.NewVersionAvailable -= UpdateOnNewVersionAvailable;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes the dialog from any focused control; the key is still passed on to the
            // base class.
            if (keyData == Keys.Escape)
            {
                Close();
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void DetachHandlers()
        {
            if (MyInstrumentDataProvider == null)
                return;

            MyInstrumentDataProvider.InstrumentDetected -= myInstrumentDataProvider_InstrumentDetected;
            MyInstrumentDataProvider.InstrumentModelError -= myInstrumentDataProvider_InstrumentModelError;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            // Unsubscribing here stops provider events from reaching the form after it closes.
            DetachHandlers();
        }

        public void DisposeDataProvider()
        {

            // The null-conditional call does nothing if OnLoad never created the provider.
            MyInstrumentDataProvider?.Dispose();

        }

    }
}
