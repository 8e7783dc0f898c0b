/*
 * Holds the voltage-event thresholds as a nominal voltage plus swell, dip and interruption
 * percentages, and offers each threshold also as an absolute voltage worked out from them. Only
 * the nominal voltage and the percentages are stored and serialized. The voltage properties are
 * computed on every read, and a write is turned back into a percentage. Every stored value goes
 * through Limit, which rounds to one decimal place and then clamps it to that property's range. A
 * change to any input raises notifications for the voltages that depend on it.
 */
using Elsalix.PowerView.Common;
using System;
using System.Xml.Serialization;

namespace Elsalix.PowerView.RemoteConfiguration.Data.Settings
{
    public class EventSetup : NotifyPropertyChangedBase
    {
        public float NominalVoltage
        {
            get { return _nominalVoltage; }
            set
            {
                if (value != _nominalVoltage)
                {
                    // Nominal voltage is kept within 0 to 10000 after rounding to one decimal
                    // place.
                    _nominalVoltage = Limit(value, 0.0f, 10000.0f);

                    OnPropertyChanged();
                    // All three derived voltages scale with the nominal value, so each is
                    // announced as changed along with it.
                    OnPropertyChanged("SwellVoltage");
                    OnPropertyChanged("DipVoltage");
                    OnPropertyChanged("IntVoltage");
                }
            }
        }

        public float SwellPercent
        {
            get { return _swellPercent; }
            set
            {
                if (value != _swellPercent)
                {
                    // The percentages share a 0 to 99.9 range; a value of 100 or more is stored as
                    // 99.9.
                    _swellPercent = Limit(value, 0.0f, 99.9f);

                    OnPropertyChanged();
                    OnPropertyChanged("SwellVoltage");
                }
            }
        }

        public float DipPercent
        {
            get { return _dipPercent; }
            set
            {
                if (value != _dipPercent)
                {
                    _dipPercent = Limit(value, 0.0f, 99.9f);

                    OnPropertyChanged();
                    OnPropertyChanged("DipVoltage");
                }
            }
        }

        public float IntPercent
        {
            get { return _intPercent; }
            set
            {
                if (value != _intPercent)
                {
                    _intPercent = Limit(value, 0.0f, 99.9f);

                    OnPropertyChanged();
                    OnPropertyChanged("IntVoltage");
                }
            }
        }

        [XmlIgnore]
        public float DipVoltage
        {
            // A dip threshold lies below nominal by DipPercent, e.g. 230 V at 10 % gives 230 * 0.9
            // = 207 V.
            get { return NominalVoltage * (1.0f - (DipPercent / 100.0f)); }
            set
            {
                // With a zero nominal voltage no percentage can be derived without dividing by
                // zero, so the percentage is reset to 0.
                if (NominalVoltage == 0.0f)
                    DipPercent = 0.0f;
                else
                {
                    float val = Limit(value, 0.0f, NominalVoltage);
                    // Example: 200 V at 230 V nominal gives (30 / 230) * 100 ≈ 13.04, which the
                    // DipPercent setter rounds to 13.0.
                    DipPercent = ((NominalVoltage - val) / NominalVoltage) * 100.0f;
                }
            }
        }

        [XmlIgnore]
        public float IntVoltage
        {
            // Unlike dip and swell, the interruption threshold is a direct fraction of nominal:
            // 230 V at 5 % gives 11.5 V.
            get { return NominalVoltage * (IntPercent / 100.0f); }
            set
            {
                if (NominalVoltage == 0.0f)
                    IntPercent = 0.0f;
                else
                {
                    // The upper bound is the current dip voltage, which keeps the interruption
                    // threshold at or below the dip threshold; at 230 V with a 10 % dip, that
                    // bound is 207 V.
                    float val = Limit(value, 0.0f, DipVoltage);
                    IntPercent = (val / NominalVoltage) * 100.0f;
                }
            }
        }

        [XmlIgnore]
        public float SwellVoltage
        {
            get { return NominalVoltage * (1.0f + (SwellPercent / 100.0f)); }
            set
            {
                if (NominalVoltage == 0.0f)
                    SwellPercent = 0.0f;
                else
                {
                    // Inputs are capped at twice nominal. Inputs below nominal give a negative
                    // percentage, which SwellPercent then clamps to 0. Example: 253 V at 230 V
                    // nominal gives 10 %.
                    float val = Limit(value, 0.0f, 2.0f * NominalVoltage);
                    SwellPercent = ((val - NominalVoltage) / NominalVoltage) * 100.0f;
                }
            }
        }

        /// <summary>
        /// Serialized as an XML attribute rather than as a child element.
        /// </summary>
        [XmlAttribute]
        public bool GlobalEnable
        {
            get { return _globalEnable; }
            set
            {
                if (value != _globalEnable)
                {
                    _globalEnable = value;
                    OnPropertyChanged();
                }
            }
        }

        private float Limit(float input, float min, float max)
        {
            // Rounding happens before clamping, so 99.96 first becomes 100.0 and is then clamped
            // to 99.9.
            input = (float)Math.Round(input, 1, MidpointRounding.AwayFromZero);

            if (input < min)
                input = min;
            else if (input > max)
                input = max;

            return input;
        }

        /// <summary>
        /// Defaults: 230 V nominal, 10 % swell (253 V), 10 % dip (207 V) and 5 % interruption (11.5
        /// V).
        /// </summary>
        private float _nominalVoltage = 230.0f;
        private float _swellPercent = 10.0f;
        private float _dipPercent = 10.0f;
        private float _intPercent = 5.0f;
        private bool _globalEnable;
    }
}
