using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml.WaveformRecordFV18
{
    [GeneratedCode("System.Xml", "4.0.30319.34234")]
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
        INTER_HARM_I,
        INTER_HARM_U,
        PF,
        PFe,
        PFpFund,
        PFv,
        POWER_ENERGY,
        POWER_ENERGY_CURRENT,
        POWER_ENERGY_LAST,
        RECORDS,
        SCOPE_I,
        SCOPE_U,
        START_TIME,
        TRIG_TIME,
        UIF_PARAMS,
        v,
    }
}
