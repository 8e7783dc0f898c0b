/*
 * Checks the record XML deserializers on small files written to a temporary path. The
 * general-record deserializer should fill the header and settings but leave the results out. The
 * events deserializer's transitions go to EventsIterator, which pairs a move into an event type
 * with the later move back out. Each test instance gets its own file from GetTempFileName, and
 * Dispose deletes it.
 */
using System;
using System.IO;
using System.Linq;
using Elsalix.PowerView.V3.Common.Events;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml.Deserializers;
using Xunit;

namespace PowerView.Tests.V3
{
    /// <summary>
    /// Reading the instrument's intermediate record XML: the general record's skeleton and the
    /// transitions of an events file.
    /// </summary>
    public class RecordXmlTests : IDisposable
    {
        private readonly string _file = Path.GetTempFileName();

        public void Dispose() => File.Delete(_file);

        /// <summary>
        /// Date and hour shared by every time structure here; each use appends its own min and sec,
        /// so all times fall at 10:mm:ss.
        /// </summary>
        private const string Time = "<year>2024</year><month>3</month><day>5</day><hour>10</hour>";

        [Fact]
        public void GeneralRecordIsReadWithoutItsResults()
        {
            File.WriteAllText(_file, "<Project><FILE_HEADER><FILE_VERSION>312</FILE_VERSION><FILE_TYPE>1</FILE_TYPE></FILE_HEADER>" +
                "<UIF_PARAMS><CONNECTION>4</CONNECTION><NOMINAL_VOLTAGE>230</NOMINAL_VOLTAGE>" +
                "<CLAMP_PH1><NAME>A 1281</NAME><RANGE>1000</RANGE></CLAMP_PH1>" +
                "<RECORD_PARAMS><INTERVAL>600</INTERVAL><START_TIME>" + Time + "<min>20</min><sec>0</sec></START_TIME></RECORD_PARAMS>" +
                "<SIGNALING><SIGNAL1><f>316.6</f></SIGNAL1><SIGNAL2><f>1060</f></SIGNAL2></SIGNALING></UIF_PARAMS>" +
                "<RECORDS><RECORD_RESULTS><flag>0</flag></RECORD_RESULTS><RECORD_RESULTS><flag>1</flag></RECORD_RESULTS></RECORDS></Project>");

            // The file carries two RECORD_RESULTS, yet the deserializer should skip them all.
            var project = new NoRecordsGeneralRecordXmlDeserializer(_file).Deserialize();

            Assert.Equal("312", project.GetFileHeader().FILE_VERSION);
            var parameters = project.GetUifParams();
            Assert.Equal("4", parameters.CONNECTION);
            Assert.Equal("230", parameters.NOMINAL_VOLTAGE);
            Assert.Equal("A 1281", parameters.CLAMP_PH1.NAME);
            Assert.Equal("600", parameters.General_Interval);
            // START_TIME is Time plus min 20 and sec 0, so ConvertTimeStructure gives 10:20:00.
            Assert.Equal(new DateTime(2024, 3, 5, 10, 20, 0), parameters.General_StartTime.ConvertTimeStructure());
            // Signaling2 is read from SIGNALING/SIGNAL2/f, not from SIGNAL1.
            Assert.Equal("1060", parameters.Signaling2);
            Assert.Null(project.GetRecords().RECORD_RESULTS);
        }

        [Fact]
        public void EventsFileTransitionsPairIntoEvents()
        {
            // Builds one phase-1 transition at 10:21:sec from one event type id to another, with
            // optional DATA after the ids.
            string Transition(int sec, int from, int to, string data = "") =>
                "<TRANSITION><TIME_STAMP>" + Time + "<min>21</min><sec>" + sec + "</sec></TIME_STAMP><PHASE_NUMBER>1</PHASE_NUMBER>" +
                "<TRANSITION_FROM_EVENT_TYPE_ID>" + from + "</TRANSITION_FROM_EVENT_TYPE_ID><TRANSITION_TO_EVENT_TYPE_ID>" + to +
                "</TRANSITION_TO_EVENT_TYPE_ID>" + data + "</TRANSITION>";
            File.WriteAllText(_file, "<Project><FILE_HEADER><FILE_VERSION>312</FILE_VERSION></FILE_HEADER><UIF_PARAMS><CONNECTION>4</CONNECTION></UIF_PARAMS><INFORMATION><NUMBER>3</NUMBER></INFORMATION>" +
                "<TRANSITIONS>" + Transition(7, 1, 2) + Transition(9, 2, 1, "<DATA><DIP><MIN_VALUE>187.5</MIN_VALUE></DIP></DATA>") +
                Transition(30, 1, 3) + "</TRANSITIONS></Project>");

            var transitions = new OnlyTransitionsEventsDeserializer(_file).Deserialize().TRANSITION;
            // The move from 1 to 2 at second 7 and back from 2 to 1 at second 9 pair into one
            // event. The move from 1 to 3 at second 30 has no return and stays open.
            var events = new EventsIterator(transitions).ToList();

            var dip = events.Single(x => x.GetEventTypeId() == EventTypeId.EVENT_TYPE_DIP);
            Assert.Equal(1, dip.GetPhaseNumber());
            // The value comes from the closing transition's DIP MIN_VALUE, 187.5.
            Assert.Equal(187.5, dip.GetValue());
            Assert.Equal(new DateTime(2024, 3, 5, 10, 21, 7), dip.Start.GetTimeStamp());
            Assert.Equal(new DateTime(2024, 3, 5, 10, 21, 9), dip.End.GetTimeStamp());
            // A swell that never ends is still reported, without an end or a value.
            var swell = events.Single(x => x.GetEventTypeId() == EventTypeId.EVENT_TYPE_SWELL);
            Assert.Null(swell.End);
            // With no closing transition there is no DATA to read, so GetValue gives NaN.
            Assert.True(double.IsNaN(swell.GetValue()));
        }
    }
}
