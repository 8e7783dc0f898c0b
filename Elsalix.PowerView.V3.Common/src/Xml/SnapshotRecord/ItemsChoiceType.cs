using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml.SnapshotRecord
{
    [GeneratedCode("xsd", "4.0.30319.1")]
    [System.Serializable]
    [XmlType(IncludeInSchema = false)]
    public enum ItemsChoiceType
    {
        DPF,
        END_TIME,
        FILE_HEADER,
        FLICKER,
        HARM_I,
        HARM_U,
        INTER_HARM_U,
        INTER_HARM_I,
        PF,
        POWER_ENERGY,
        POWER_ENERGY_CURRENT,
        POWER_ENERGY_LAST,
        SCOPE_I,
        SCOPE_U,
        START_TIME,
        TRIG_TIME,
        UIF_PARAMS,
        UIF_RESULTS,
        v,
        tgF,
    }
}
