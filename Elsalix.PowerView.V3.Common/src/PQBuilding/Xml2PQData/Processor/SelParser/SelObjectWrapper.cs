/*
 * Maps a '#' header line to the creator for its section by substring match. The result is typed as
 * object, so callers test its type.
 */
using System;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.Processor.SelParser
{
    public class SelObjectWrapper
    {
        public object GetObjectCreator(string str)
        {
            // This test runs first, so a header containing both phrases gets a starting-conditions
            // creator.
            if (str.Contains("STARTING CONDITIONS"))
            {
                return new StartingConditionsCreator();
            }
            else if (str.Contains("EVENT"))
            {
                return new PQSystemEventCreator(str);
            }

            return new DummySelCreator();
        }
    }
}
