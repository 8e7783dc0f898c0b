/*
 * Downloads the instrument's settings and turns them into a Project object. A
 * DownloadSettingsBatch fetches the settings file and passes its local path on success. That file
 * is converted from binary to XML, and the XML is deserialized with a cached serializer for
 * Project before the batch succeeds with the result. Download errors are forwarded unchanged to
 * this batch's error callback.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.V3.Common.Binary2Xml;
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Commands.Batch;
using Elsalix.PowerView.V3.Common.Xml.Settings;
using Elsalix.PowerView.V3.Common.Xml.Header;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class ReadSettingsBatch : CommandBatch<Project, TransferErrorType>
    {
        private readonly Queue<ICommand> _queue;
        private readonly int _protocolVersion;

        public ReadSettingsBatch(Queue<ICommand> queue, int protocolVersion)
        {
            _queue = queue;
            _protocolVersion = protocolVersion;
        }

        public override void Start()
        {
            var downloadSettingsBatch = new DownloadSettingsBatch(_queue, _protocolVersion)
            {
                FinishedCallbackSuccess = SettingsDownload_Success,
                FinishedCallbackError = FinishWithError
            };

            downloadSettingsBatch.Start();
        }

        private void SettingsDownload_Success(string settingsPath)
        {
            var converter = new BinaryToXmlConverterTempFolder();

            var settingsXmlPath = converter.ConvertAndReturnPath(settingsPath);

            XmlSerializer xmlSerializerReader = XmlSerializerCache<Project>.GetInstance();

            Project result;
            // Conversion or deserialization failures are not caught here. They propagate out of
            // the download success callback instead of reaching FinishWithError.
            using (var sr = new StreamReader(settingsXmlPath))
            {
                result = (Project)xmlSerializerReader.Deserialize(sr);
            }

            FinishWithSuccess(result);
        }

        public void Dispose()
        {
            // Detaching both callbacks means a later completion no longer reaches the former
            // subscribers.
            FinishedCallbackSuccess = null;
            FinishedCallbackError = null;
        }
    }
}
