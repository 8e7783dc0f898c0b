/*
 * Internal enum with fifteen members, Kind0 to Kind14, numbered 0 to 14 by default.
 */
namespace DravoTec.WinForms.Annotation
{
    using DravoTec.WinForms;

    internal enum ResourceKind
    {
        Kind0,
        Kind1,
        Kind2,
        Kind3,
        Kind4,
        Kind5,
        Kind6,
        Kind7,
        Kind8,
        Kind9,
        Kind10,
        Kind11,
        Kind12,
        Kind13,
        Kind14
    }
}
