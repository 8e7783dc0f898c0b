/*
 * Provides one shared XML serializer for AlarmsProject that skips FILE_HEADER, UIF_PARAMS and
 * INFORMATION. The first Build call creates it and stores it in a static field, so every builder
 * instance and every later call gets that same object.
 */
using Elsalix.PowerView.V3.Common.Xml;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Alarms.Helpers
{
    public class CustomAlarmsXmlSerializerBuilder
    {
        // Built once: with overrides the framework does not cache the generated assembly.
        private static IGeneralXmlSerializer<AlarmsProject> _serializer;

        public IGeneralXmlSerializer<AlarmsProject> Build()
        {
            if (_serializer != null)
            {
                return _serializer;
            }

            var alarmsProjectIgnoredProperties = new IgnoreXmlAttributesBuilder()
                .Build(
                    typeof(AlarmsProject),
                    nameof(AlarmsProject.FILE_HEADER), nameof(AlarmsProject.UIF_PARAMS),
                    nameof(AlarmsProject.INFORMATION));

            return _serializer = new BaseXmlSerializer<AlarmsProject>(alarmsProjectIgnoredProperties);
        }
    }
}
