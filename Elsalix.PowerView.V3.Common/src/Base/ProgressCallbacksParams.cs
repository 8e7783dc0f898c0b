/*
 * Groups the four progress callbacks a download passes to BinToPQDataProcess: three receive
 * progress information for the analyze, normalize and read stages, and the convert callback takes
 * a float and returns an int.
 */
using System;
using System.Xml.Linq;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.Base
{
    public class ProgressCallbacksParams
    {
        public Action<CallbackDecorator<XRecordResultsWrapper>.ProgressInfo> AnalyzeProgressCallback { get; set; }
        public Action<CallbackDecorator<XRecordResultsWrapper>.ProgressInfo> NormalizeProgressCallback { get; set; }
        public Action<CallbackDecorator<XStreamingElement>.ProgressInfo> ReadProgressCallback { get; set; }
        public Func<float, int> ConvertProgressCallback { get; set; }
    }
}
