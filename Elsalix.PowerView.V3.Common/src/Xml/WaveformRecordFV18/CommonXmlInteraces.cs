/*
 * Two empty marker interfaces, implemented by XML-serializable record classes.
 */
namespace Elsalix.PowerView.V3.Common.Xml.WaveformRecordFV18
{
    public interface IProjectFILE_HEADER { }
    public interface IProjectRECORDSRECORD_RESULTSRESULTSSYSM { }
}
