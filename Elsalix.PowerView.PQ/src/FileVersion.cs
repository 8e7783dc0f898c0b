/*
 * Immutable pair of instrument and firmware identifiers with value equality, so two instances
 * built from the same numbers compare equal and hash alike; the parameterless constructor yields
 * (0, 0).
 */
namespace Elsalix.PowerView.PQ
{
    public sealed class FileVersion
    {
        public int InstrumentId { get; }

        public int FirmwareId { get; }

        public FileVersion() : this(0, 0)
        {
            
        }

        public FileVersion(int instrumentId, int firmwareId)
        {
            InstrumentId = instrumentId;
            FirmwareId = firmwareId;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is FileVersion right))
            {
                return false;
            }

            if (InstrumentId != right.InstrumentId)
            {
                return false;
            }

            if (FirmwareId != right.FirmwareId)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // An int hashes to itself, so (3, 12) gives (13*7+3)*7+12 = 670; unchecked lets
                // large identifiers wrap instead of throwing.
                var result = 13;
                result = result * 7 + InstrumentId.GetHashCode();
                result = result * 7 + FirmwareId.GetHashCode();

                return result;
            }
        }
    }
}
