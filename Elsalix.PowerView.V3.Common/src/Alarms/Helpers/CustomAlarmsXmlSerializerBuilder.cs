using Elsalix.PowerView.V3.Common.Xml;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Alarms.Helpers
{
    public class CustomAlarmsXmlSerializerBuilder
    {
        /// <summary>
        /// Builds the serializer for alarm projects; FILE_HEADER, UIF_PARAMS and INFORMATION are
        /// excluded from its XML attribute handling.
        /// </summary>
        public IGeneralXmlSerializer<AlarmsProject> Build()
        {
            var alarmsProjectIgnoredProperties = new IgnoreXmlAttributesBuilder()
                .Build(
                    typeof(AlarmsProject),
                    nameof(AlarmsProject.FILE_HEADER), nameof(AlarmsProject.UIF_PARAMS),
                    nameof(AlarmsProject.INFORMATION));

            return new BaseXmlSerializer<AlarmsProject>(alarmsProjectIgnoredProperties);
        }
    }
}
