/*
 * Seven settable double values that travel with VSUploadSettings.Events. Each starts at 0 and is
 * stored exactly as set. There is no range check and no relation enforced between pairs such as
 * HighFr and LowFr, so any validation has to happen before the values are assigned here.
 */
namespace Elsalix.PowerView.Instrument
{
    public class VoltScannerEventSettings
    {
        #region Fields
        private double _swellP;
        private double _dipP;
        private double _transP;
        private double _swellN;
        private double _transN;
        private double _highFr;
        private double _lowFr;
        #endregion

        #region Public Properties

        public double SwellP
        {
            get { return _swellP; }
            set { _swellP = value; }
        }

        public double DipP
        {
            get { return _dipP; }
            set { _dipP = value; }
        }

        public double TransP
        {
            get { return _transP; }
            set { _transP = value; }
        }

        public double SwellN
        {
            get { return _swellN; }
            set { _swellN = value; }
        }

        public double TransN
        {
            get { return _transN; }
            set { _transN = value; }
        }

        public double HighFr
        {
            get { return _highFr; }
            set { _highFr = value; }
        }

        public double LowFr
        {
            get { return _lowFr; }
            set { _lowFr = value; }
        }
        #endregion
    }
}
