/*
 * Current sequence is supported only for instrument 3 below firmware 20 or instrument 5 below
 * firmware 7.
 */
namespace Elsalix.PowerView.PQ
{
    public static class CurrentSequenceSupported
    {
        public static bool IsSupported(FileVersion fileVersion)
        {
            return fileVersion.FirmwareId < 20 && fileVersion.InstrumentId == 3 || fileVersion.FirmwareId < 7 && fileVersion.InstrumentId == 5;
        }
    }
}
