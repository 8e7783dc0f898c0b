/*
 * An immutable description of one decoded VoltScanner event: its native code, event type, phase
 * number and two limit values, all fixed in the constructor.
 * VoltScannerNativeMethods.DecodeEventType produces these, choosing every value from the code
 * bits.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    public class VSEventInfo
    {
        #region Fields

        private readonly EventType _type;
        private readonly int _phaseNo;
        private readonly int _nativeCode;
        private readonly double _upperLimit;
        private readonly double _errorLimit;

        #endregion

        #region Public Properties

        public EventType Type
        {
            get { return _type; }
        }

        public int PhaseNo
        {
            get { return _phaseNo; }
        }

        public int NativeCode
        {
            get { return _nativeCode; }
        }

        public double UpperLimit
        {
            get { return _upperLimit; }
        }

        public double ErrorLimit
        {
            get { return _errorLimit; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The argument order puts nativeCode first, which differs from the order of the
        /// properties.
        /// </summary>
        public VSEventInfo(int nativeCode, EventType type, int phaseNo, double upperLimit, double errorLimit)
        {
            _nativeCode = nativeCode;
            _type = type;
            _phaseNo = phaseNo;
            _upperLimit = upperLimit;
            _errorLimit = errorLimit;
        }
        #endregion

        #region Public Methods

        public override string ToString()
        {
            // The limits are left out of the text form, so two events that differ only in their
            // limits print the same.
            return string.Format("Code:{0},Type:{1},Phase:{2}", _nativeCode, _type, _phaseNo);
        }

        #endregion
    }
}
