/*
 * Reads the system-event log file line by line and stores what it finds in the first record of
 * pqData. A line starting with '#' opens a section: the previous section's pending object is
 * stored, and SelObjectWrapper supplies a creator for the new one. Following lines go to that
 * creator until the next header. Starting conditions replace PQSystemAlarms.StartingConditions,
 * while each event is appended to SystemEvents.
 */
using System;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Base;
using Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.Processor.SelParser;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.Processor
{
    class SelProcessor : IProcessor
    {
        private IFileLineFeeder _feeder;
        private readonly SelParser.SelObjectWrapper _selObjectWrapper;

        public SelProcessor(SelObjectWrapper wrapper)
        {
            _selObjectWrapper = wrapper;
        }



        public void Process(string path, PQData pqData)
        {
            _feeder = new Xml2PQData.Processor.LineFeeder(path);

            string line = null;
            object objectCreator = null;
            StartingConditions startingConditions = null;
            PQSystemAlarm systemAlarm = null;

            while ((line = _feeder.NextLine()) != null)
            {
                // The header test uses the untrimmed line, so an indented '#' line is handed to
                // the current creator, which ignores it.
                if (line.StartsWith("#"))
                {
                    // At most one pending object is non-null, because each is set only by its own
                    // creator and cleared once stored. A header with no body lines stores nothing.
                    if (startingConditions != null)
                    {
                        // Requires at least one entry in pqData.PQDataRecords, since
                        // FirstOrDefault returns null otherwise and this access throws.
                        pqData.PQDataRecords.FirstOrDefault().PQRecord.PQSystemAlarms.StartingConditions = startingConditions;
                        startingConditions = null;
                    }
                    else if (systemAlarm != null)
                    {
                        pqData.PQDataRecords.FirstOrDefault().PQRecord.PQSystemAlarms.SystemEvents.Add(systemAlarm);
                        systemAlarm = null;
                    }

                    // Each header gets a fresh creator, so every event fills its own
                    // PQSystemAlarm.
                    objectCreator = _selObjectWrapper.GetObjectCreator(line);
                }
                else if (objectCreator is StartingConditionsCreator)
                {
                    (objectCreator as StartingConditionsCreator).Create(line);
                    startingConditions = (objectCreator as StartingConditionsCreator).Object;
                }
                else if (objectCreator is PQSystemEventCreator)
                {
                    (objectCreator as PQSystemEventCreator).Create(line);
                    systemAlarm = (objectCreator as PQSystemEventCreator).Object;
                }
            }
            // Stores the last section, which no later header flushes.
            if (startingConditions != null)
            {
                pqData.PQDataRecords.FirstOrDefault().PQRecord.PQSystemAlarms.StartingConditions = startingConditions;
            }
            else if (systemAlarm != null)
            {
                pqData.PQDataRecords.FirstOrDefault().PQRecord.PQSystemAlarms.SystemEvents.Add(systemAlarm);
            }

            _feeder.Dispose();
        }
    }
}
