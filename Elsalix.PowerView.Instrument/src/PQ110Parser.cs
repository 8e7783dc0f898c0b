/*
 * Parses PQ110 record streams as PQ100Parser does, but with PQ110Structs and one added step for
 * circular records. Before the base transition that follows an interval start, it tries to read
 * and skip an extra middle-record-end block, which PQ110Structs checks by cookie and length.
 * StateData.CircularMiddleRecEndParsed remembers that such a block was consumed and adds one to
 * the interval count that decides whether another may follow. Both overrides share this pattern
 * and differ only in which block type they try.
 */
using System.Linq;
using System.Runtime.InteropServices;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;



namespace Elsalix.PowerView.Instrument
{
    internal class PQ110Parser : PQ100Parser
    {
        public PQ110Parser(InstrumentProperties instProps, PortWrapper port) : base(instProps, port) { }

        protected override void InitializeNativeData()
        {
            ParserStructs = new PQ110Structs();
        }

        /// <summary>
        /// In circular records check if there is additional IP_START_EXT
        /// between IP_START_EN50160 and the actual first data blocks.
        /// </summary>
        protected override void TransitionRecordIPEN50160Started()
        {
            // Counts the intervals seen so far; once a middle-record-end block has been skipped,
            // it counts as one more, so sample 4 with the flag set gives 5.
            int ipNumber = StateData.CurrentSampleNo;
            if (StateData.CircularMiddleRecEndParsed)
                ++ipNumber;

            // Only circular records that still have intervals left may carry the extra block; with
            // NumberOfIntervals 5 and ipNumber 5, the base transition runs directly.
            if (PqIntermediateData.Properties.IsRecordCircular &&
                ipNumber < PqIntermediateData.Properties.NumberOfIntervals)
            {
                // ThrowAllExceptCookie makes a cookie mismatch come back as CookieNotFound,
                // meaning no extra block is present, instead of raising an exception.
                ParserResult result = ParserStructs.GetCircularEN50160IpMiddleRecEnd().
                    GetParserResult(ParserExceptionHandling.ThrowAllExceptCookie, ReceiveBuffer,
                                    StateData, PqIntermediateData, PqDataSingleRecord);

                // Any other result, such as NotEnoughDataForObject, returns without calling the
                // base transition, so nothing further is read in this call.
                if (result == ParserResult.Success || result == ParserResult.CookieNotFound)
                {
                    if (result == ParserResult.Success)
                    {
                        // After a skipped block, the state becomes RecordIPextStarted before the
                        // base transition runs.
                        State = ParserState.RecordIPextStarted;
                        StateData.CircularMiddleRecEndParsed = true;
                    }
                    base.TransitionRecordIPEN50160Started();
                }
            }
            else
            {
                base.TransitionRecordIPEN50160Started();
            }
        }

        /// <summary>
        /// In circular records check if there is additional IP_START_EXT
        /// between IP_START_EXT and the actual first data blocks.
        /// This happens when the loaded record on the instrument doesn't
        /// start from the beginning.
        /// </summary>
        protected override void TransitionRecordIPextStarted()
        {
            int ipNumber = StateData.CurrentSampleNo;
            if (StateData.CircularMiddleRecEndParsed)
                ++ipNumber;

            if (PqIntermediateData.Properties.IsRecordCircular &&
                ipNumber < PqIntermediateData.Properties.NumberOfIntervals)
            {
                // Same steps as above, but using the middle-record-end variant sized from
                // IP_START_EXT.
                ParserResult result = ParserStructs.GetCircularIpMiddleRecEnd().
                    GetParserResult(ParserExceptionHandling.ThrowAllExceptCookie, ReceiveBuffer,
                                    StateData, PqIntermediateData, PqDataSingleRecord);

                if (result == ParserResult.Success || result == ParserResult.CookieNotFound)
                {
                    if (result == ParserResult.Success)
                    {
                        State = ParserState.RecordIPextStarted;
                        StateData.CircularMiddleRecEndParsed = true;
                    }
                    base.TransitionRecordIPextStarted();
                }
            }
            else
            {
                base.TransitionRecordIPextStarted();
            }
        }
    }

}
