/*
 * Creates a PQInstrument either from one info string or from settings instrument data plus a file
 * header.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Xml.Settings;

namespace Elsalix.PowerView.V3.Common.Base
{
    public interface IInstrumentFactory
    {
        PQInstrument Create(string info);
        PQInstrument Create(ProjectUIF_PARAMSINSTRUMENT_DATA info, IProjectFILE_HEADER header);
    }
}
