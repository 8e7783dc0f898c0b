/*
 * Declares the native record layouts each instrument variant must supply as NativeData: record
 * entry, specification, start, end and voltage event, interval start and record in plain, extended
 * and EN50160 forms, instantaneous, waveform start and power-log data.
 */
namespace Elsalix.PowerView.Instrument
{
    public abstract class BaseStructs
    {
        public abstract NativeData GetRecEntry();
        public abstract NativeData GetRecSpec();
        public abstract NativeData GetRecStart();
        public abstract NativeData GetRecEnd();
        public abstract NativeData GetRecVEvent();
        public abstract NativeData GetIpStart();
        public abstract NativeData GetIpStartExt();
        public abstract NativeData GetIpStartEN50160();
        public abstract NativeData GetIpRec();
        public abstract NativeData GetIpRecExt();
        public abstract NativeData GetIpRecEN50160();
        public abstract NativeData GetInstData();
        public abstract NativeData GetInstDataExt();
        public abstract NativeData GetWfStart();
        public abstract NativeData GetPowLogEn();

        /// <summary>
        /// Length of one record list item, given per variant.
        /// </summary>
        public abstract ushort GetSingleRecordListItemLength();

        public abstract INativeData GetCircularEN50160IpMiddleRecEnd();
        public abstract INativeData GetCircularIpMiddleRecEnd();
    }
}
