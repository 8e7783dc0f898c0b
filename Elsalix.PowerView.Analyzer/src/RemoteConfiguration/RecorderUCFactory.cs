/*
 * Contracts for recorder user controls. A factory reports whether the instrument is supported and
 * creates a RecorderUC from a write-settings batch and a status container. Each control accepts
 * status updates and project parameters.
 */
using System.Collections.Generic;
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Commands.Batch;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    interface IRecorderTreeFactory
    {
        IEnumerable<RecorderUC> GetRecorderTree();
    }

    interface IRecorderUC
    {
        string RecorderName { get; }

        void UpdateRecorderStatusInfo(RecorderStatusInfo recorderStatus);
        void UpdateDataSource(ProjectUIF_PARAMS projectUifParams);
    }

    interface IRecorderUcFactory
    {
        bool IsInstrumentSupported { get; }

        RecorderUC Create(WriteSettingsBatch writeSettingsBatch, IRecorderStatusContainer recorderStatus);
    }
}
