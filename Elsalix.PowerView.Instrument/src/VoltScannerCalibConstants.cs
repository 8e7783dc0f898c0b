/*
 * Holds two calibration constant sets, one named for 50 Hz and one for 60 Hz; each is a
 * CalibConsts with three values. The pair is fixed at construction and exposed only through the
 * ICalibConsts interface.
 */
namespace Elsalix.PowerView.Instrument
{
    public class VoltScannerCalibConstants: IVoltScannerCalibConstants
    {
        private readonly CalibConsts _const50Hz;
        private readonly CalibConsts _const60Hz;

        #region Constructor
        public VoltScannerCalibConstants(CalibConsts const50, CalibConsts const60)
        {
            // Neither argument is checked for null, and a null set is returned as is.
            _const50Hz = const50;
            _const60Hz = const60;
        }
        #endregion

        #region IVoltScannerCalibConstants Members

        public ICalibConsts Const50Hz
        {
            get { return _const50Hz; }
        }

        public ICalibConsts Const60Hz
        {
            get { return _const60Hz; }
        }

        #endregion
    }
   
    public class CalibConsts: ICalibConsts
    {
        /// <summary>
        /// All three values start at 0 until set.
        /// </summary>
        private double _PN23;
        private double _PN12;
        private double _NG1;


        #region ICalibConstants Members

        public double PN23
        {
            get { return _PN23; }
            set { _PN23 = value; }
        }

        public double PN12
        {
            get { return _PN12; }
            set { _PN12 = value; }
        }

        public double NG1
        {
            get { return _NG1; }
            set { _NG1 = value; }
        }


        #endregion
    }
}
