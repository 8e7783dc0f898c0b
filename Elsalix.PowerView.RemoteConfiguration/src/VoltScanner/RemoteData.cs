/*
 * Holds the remote settings for a voltage scanner: mode, frequency and voltage presets, memory
 * option, LN/NG thresholds and a logging interval. Each setter raises a property-change
 * notification only when the value changes. Every numeric setter clamps its input through one of
 * the two Limit helpers, and the float thresholds are also rounded to one decimal. Choosing a
 * Frequency or Voltage rewrites dependent thresholds through their public setters, so those values
 * go through the same clamping and notifications. Swell and dip LN limit each other, so the order
 * in which they are set matters.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Common;
using System.Xml.Serialization;

namespace Elsalix.PowerView.RemoteConfiguration.VoltScanner
{
    public class RemoteData: NotifyPropertyChangedBase
    {
        /// <summary>
        /// The initial thresholds equal what the non-Volt120 Voltage branch and the non-Freq60
        /// Frequency branch assign. The two transient thresholds are set by no preset.
        /// </summary>
        private float _swellVoltageLN = 250.0f;
        private float _dipVoltageLN = 200.0f;
        private float _transVoltageLN = 220.0f;
        private float _swellVoltageNG = 150.0f;
        private float _transVoltageNG = 240.0f;
        private float _highFreq = 50.5f;
        private float _lowFreq = 49.5f;
        private VSMode _mode;
        private VSFrequency _freq;
        private VSVoltage _volt;
        private VSMemory _mem;
        private int _interval = 10;
        private int _intervalUnit = 0;

        public VSMode Mode { get { return this._mode; } set { if (_mode != value) { _mode = value; OnPropertyChanged("Mode"); } } }
        /// <summary>
        /// Freq60 gives 60.6/59.4 and any other value gives 50.5/49.5. Both pass through Limit with
        /// an upper bound of 62.
        /// </summary>
        public VSFrequency Frequency { get { return this._freq; } set { if (_freq != value) { _freq = value; OnPropertyChanged("Frequency"); if (_freq == VSFrequency.Freq60) { HighFreq = 60.6f; LowFreq = 59.4f; } else { HighFreq = 50.5f; LowFreq = 49.5f; } } } }
        /// <summary>
        /// Going to the 110 V presets (130/100) sets dip first, so swell 130 is not raised to the
        /// old dip of 200. Going back to 250/200 sets swell first, so dip 200 is not capped at the
        /// old swell of 130.
        /// </summary>
        public VSVoltage Voltage { get { return this._volt; } set { if (_volt != value) { _volt = value; OnPropertyChanged("Voltage"); if (_volt == VSVoltage.Volt120) { DipVoltageLN = 100.0f; SwellVoltageLN = 130.0f; SwellVoltageNG = 70.0f; } else { SwellVoltageLN = 250.0f; DipVoltageLN = 200.0f; SwellVoltageNG = 150.0f; } } } }
        public VSMemory Memory { get { return this._mem; } set { if (_mem != value) { _mem = value; OnPropertyChanged("Memory"); } } }

        /// <summary>
        /// The LN and NG upper bounds follow the current Voltage, so a threshold set before a
        /// Voltage switch keeps its old value until it is set again.
        /// </summary>
        [XmlIgnore] private float MaxVoltageLN { get { return (Voltage == VSVoltage.Volt120) ? (180.0f) : (265.0f); } }
        [XmlIgnore] private float MaxVoltageNG { get { return (Voltage == VSVoltage.Volt120) ? (110.0f) : (155.0f); } }
        [XmlIgnore] private float MaxFrequency { get { return 62.0f; } }

        [XmlIgnore]
        public int EstimatedRecordDuration
        {
            get
            {
                // Example: Interval 10 with IntervalUnit 0 gives 32760, and with unit 1 that is
                // multiplied by 60 to 1965600.
                double intervalInSeconds = (3276.0 * Interval);

                if (IntervalUnit == 1)
                {
                    intervalInSeconds = intervalInSeconds * 60;
                }

                return (int)intervalInSeconds;
            }
        }

        /// <summary>
        /// Swell is bounded below by the current dip and above by MaxVoltageLN, and the change
        /// check compares the raw value before rounding. Example: 270 with Voltage not Volt120
        /// stores 265.
        /// </summary>
        public float SwellVoltageLN { get { return this._swellVoltageLN; } set { if (value != _swellVoltageLN) { _swellVoltageLN = Limit(value, _dipVoltageLN, MaxVoltageLN); OnPropertyChanged("SwellVoltageLN"); } } }
        /// <summary>
        /// Dip can't exceed the current swell, so setting 260 while swell is 250 stores 250.
        /// </summary>
        public float DipVoltageLN { get { return this._dipVoltageLN; }  set { if (value != _dipVoltageLN) { _dipVoltageLN = Limit(value, 0.0f, _swellVoltageLN); OnPropertyChanged("DipVoltageLN"); } } }
        public float TransVoltageLN { get { return this._transVoltageLN; } set { if (value != _transVoltageLN) { _transVoltageLN = Limit(value, 0.0f, 2600.0f); OnPropertyChanged("TransVoltageLN");} } }
        public float SwellVoltageNG { get { return this._swellVoltageNG; } set { if (value != _swellVoltageNG) { _swellVoltageNG = Limit(value, 0.0f, MaxVoltageNG); OnPropertyChanged("SwellVoltageNG"); } } }
        public float TransVoltageNG { get { return this._transVoltageNG; } set { if (value != _transVoltageNG) { _transVoltageNG = Limit(value, 0.0f, 2600.0f); OnPropertyChanged("TransVoltageNG"); } } }
        public float HighFreq { get { return this._highFreq; } set { if (value != _highFreq) { _highFreq = Limit(value, 0.0f, MaxFrequency); OnPropertyChanged("HighFreq"); } } }
        public float LowFreq { get { return this._lowFreq; } set { if (value != _lowFreq) { _lowFreq = Limit(value, 0.0f, MaxFrequency); OnPropertyChanged("LowFreq"); } } }
        /// <summary>
        /// Clamped to 0 or 1. Interval and EstimatedRecordDuration are also notified because the
        /// duration calculation reads the unit.
        /// </summary>
        public int IntervalUnit { get { return this._intervalUnit; } set { if (value != _intervalUnit) { _intervalUnit = Limit(value, 0, 1); OnPropertyChanged("IntervalUnit"); OnPropertyChanged("Interval"); OnPropertyChanged("EstimatedRecordDuration"); } } }
        
        public int Interval 
        { 
            get 
            { 
                return this._interval; 
            } 
            set 
            { 
                if (value != _interval) 
                {
                    // The range depends on the unit at the time of setting: 1 to 59 for unit 0 and
                    // 1 to 21 otherwise. For example, 75 under unit 0 stores 59.
                    if (IntervalUnit == 0)
                    {
                        _interval = Limit(value, 1, 59);
                    }
                    else
                    {
                        _interval = Limit(value, 1, 21);
                    }

                    OnPropertyChanged("Interval");
                    OnPropertyChanged("EstimatedRecordDuration");
                } 
            } 
        }

        private static float Limit(float input, float min, float max)
        {
            // Rounds to one decimal, midpoints away from zero, before clamping, so 200.04 is
            // stored as 200.0.
            input = (float)System.Math.Round(input, 1, System.MidpointRounding.AwayFromZero);
            if (input < min)
            {
                input = min;
            }
            else if (input > max)
            {
                input = max;
            }
            return input;
        }
        
        /// <summary>
        /// Same clamping without rounding, used for the interval and its unit.
        /// </summary>
        private static int Limit(int input, int min, int max)
        {
            if (input < min)
            {
                input = min;
            }
            else if (input > max)
            {
                input = max;
            }
            return input;
        }
    }
}
