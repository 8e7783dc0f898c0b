/*
 * Decides inclusion by identifier: five fixed GUIDs are excluded and every other GUID is included.
 */
using System;

namespace Elsalix.PowerView.Presentation.TreeModel
{
    public class ShouldExcludeAllButMeasurements
    {
        public ShouldExcludeAllButMeasurements()
        {
        }

        /// <summary>
        /// Returns false only for the five listed GUIDs; each call parses them again and compares
        /// by value.
        /// </summary>
        public static bool ShouldInclude(Guid guid)
        {
            if (guid.Equals(Guid.Parse("95e6a12e-af8a-4d7c-9a2d-4b7f010ced15")) ||
                guid.Equals(Guid.Parse("2560034e-b090-45b5-80d4-5ddf21400468")) ||
                guid.Equals(Guid.Parse("b052ec13-766e-43ce-8537-e35da6502096")) ||
                guid.Equals(Guid.Parse("65972819-1b74-48c4-8ab1-1b04891b3b71")) ||
                guid.Equals(Guid.Parse("06a27a0a-79be-4d19-b475-d912b5dad698")))
            {
                return false;
            }
            return true;
        }
    }
}
