/*
 * Carries an error kind and the recorder status that goes with it; the enum separates an invalid
 * state found before from one found after.
 */
using System.Reactive;
using System.Reactive.Linq;
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Commands.Batch;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class StopRecorderControllerErrorParams
    {        
        public ErrorInfoEnum ErrorInfo { get; private set; }
        public RecorderStatusInfo RecorderStatusInfo { get; private set; }

        /// <summary>
        /// Both values are set only here.
        /// </summary>
        public StopRecorderControllerErrorParams(ErrorInfoEnum errorInfoEnum, RecorderStatusInfo recorderStatusInfo)
        {
            ErrorInfo = errorInfoEnum;
            RecorderStatusInfo = recorderStatusInfo;            
        }

        public enum ErrorInfoEnum
        {                                    
            INVALID_STATE_BEFORE,
            INVALID_STATE_AFTER
        }
    }
}
