/*
 * Empty creator for unrecognised section headers; SelProcessor ignores the lines that follow it.
 */
namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.Processor.SelParser
{
    class DummySelCreator
    {
        public DummySelCreator()
        {
        }
    }
}
