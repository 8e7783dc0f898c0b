/*
 * Base for the measurement map configs. Each CreateMeasurements overload runs the matching Init,
 * which fills the shared List field, and then returns that field, so every Init must assign List
 * before it returns.
 */
using System.Collections.Generic;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public abstract class BaseMapConfigs : IMeasurementMapConfigs
    {


        protected List<IMeasurementMapContainer> List;

        protected abstract GeneralRecordXmlElementType GetElementType();

        protected abstract void Init(string channelXpath);

        public IEnumerable<IMeasurementMapContainer> CreateMeasurements(string channelXpath)
        {
            Init(channelXpath);
            return List;
        }

        public IEnumerable<IMeasurementMapContainer> CreateMeasurements(Info info)
        {
            Init(info);
            return List;
        }

        GeneralRecordXmlElementType IMeasurementMapConfigs.GetElementType()
        {
            return GetElementType();
        }

        /// <summary>
        /// This default does nothing, so path-only subclasses answer CreateMeasurements(Info) with
        /// whatever List already holds, which is null before any Init.
        /// </summary>
        protected virtual void Init(Info info)
        {
        }

        public class Info
        {
            public int Index { get; set; }
            public string Xpath { get; set; }
        }
    }

}
