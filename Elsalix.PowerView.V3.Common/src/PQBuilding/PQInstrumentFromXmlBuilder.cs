/*
 * Defers creation of a PQ instrument. It keeps the instrument parameter block and the file header
 * read from XML, and each Create call passes both to a new PowerMasterInstrumentFactory.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Base;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Xml.Settings;

namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    public class PQInstrumentFromXmlBuilder : IPQInstrumentBuilder
    {
        private readonly ProjectUIF_PARAMSINSTRUMENT_DATA _uifParams;
        private readonly IProjectFILE_HEADER _fileHeader;

        public PQInstrumentFromXmlBuilder(ProjectUIF_PARAMSINSTRUMENT_DATA uifParams,
            IProjectFILE_HEADER fileHeader)
        {
            _uifParams = uifParams;
            _fileHeader = fileHeader;
        }

        public PQInstrument Create()
        {
            return new PowerMasterInstrumentFactory().Create(_uifParams, _fileHeader);
        }
    }
}
