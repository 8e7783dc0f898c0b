namespace Elsalix.PowerView.Instrument
{
    /// <summary>
    /// Instrument ids of a record's file version (FileVersion.InstrumentId), each named after its
    /// number.
    /// </summary>
    public enum InstrumentType
    {
        Tls8 = 8,
        Tls9 = 9,
        Tls10 = 10,
        Tls11 = 11,
        Tls12 = 12
    }
}
