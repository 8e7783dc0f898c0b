/*
 * Three operating-condition choices converted through EnumTypeConverter; the first two attribute
 * strings differ from their member names, so renaming those members leaves the attribute strings
 * unchanged.
 */
using System.ComponentModel;

namespace Elsalix.PowerView.Reporting.Evmeno.Page3
{
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum OperatingConditionFDaily
    {
        [EnumDisplayName("NonisolatedSystem")]
        Nonisolated,
        [EnumDisplayName("SISSistemaInterconectadoSur")]
        SisSistemaInterconectadoDelSur,
        [EnumDisplayName("SistemasAisladosMayores")]
        SistemasAisladosMayores
    }
}
