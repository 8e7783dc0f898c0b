/*
 * Chooses the renderer that fills the record-info panel. For MI2399 instruments, an XML file name
 * wins first, and otherwise the record's MainType and SubType pair selects one of four renderers.
 * Every other family gets PowerPQRenderer.
 */
using System.IO;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Controls
{
    public class RecordInfoRendererFactory
    {
        public IRecordInfoRenderer Create(Family instrumentFamily, IntermediateData pqIntermediateData)
        {
            if (instrumentFamily == Family.MI2399)
            {
                // The extension test ignores case, so both "data.xml" and "DATA.XML" produce
                // ".xml" and select XmlFileRenderer before any type checks.
                if (string.Equals(Path.GetExtension(pqIntermediateData.Name), ".XML", System.StringComparison.InvariantCultureIgnoreCase)) return new XmlFileRenderer();
                
                if (pqIntermediateData.Properties.SubType == RecordSubType.General_SubType_General && pqIntermediateData.Properties.MainType == RecordMainType.General)
                {
                    return new PowerMasterGeneralRenderer();
                }

                if (pqIntermediateData.Properties.SubType == RecordSubType.Transient_SubType_ST && pqIntermediateData.Properties.MainType == RecordMainType.Transient)
                {
                    return new PowerTransientRenderer();
                }

                if (pqIntermediateData.Properties.SubType == RecordSubType.Transient_SubType_ST10ms && pqIntermediateData.Properties.MainType == RecordMainType.Transient)
                {
                    return new PowerWaveRenderer();
                }

                if (pqIntermediateData.Properties.SubType == RecordSubType.Transient_SubType_ST300MS && pqIntermediateData.Properties.MainType == RecordMainType.Transient)
                {
                    return new SnapshotWaveRenderer();
                }

                // An MI2399 record matching none of the pairs above yields null, so callers must
                // handle a null renderer.
                return null;
            }
            else
            {
                return new PowerPQRenderer();
            }
        }
    }
}
