/*
 * Picks and lazily builds the calculation objects that turn measurement data into scalar values,
 * harmonics and signaling values. CreateFrom chooses a concrete subclass from the instrument
 * family and firmware. Each subclass supplies its scaling, RMS and post-processing objects through
 * the three abstract factory methods. Scaling is built first, and the same instance is passed to
 * the RMS and post-processing factories, so all three share one scaling. Every public calculation
 * method goes through RmsCalc, which starts that creation chain on first use.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    public abstract class DataProcessing : IDataProcessing
    {
        #region Constants
        /// <summary>
        /// Each lazily created object has its own lock, so building one does not block the others.
        /// The RmsCalc and PostProcessing getters take the scaling lock only while already holding
        /// their own.
        /// </summary>
        private readonly object _scalingCreateLock = new object();
        private readonly object _rmsCreateLock = new object();
        private readonly object _postProcCreateLock = new object();
        #endregion

        #region Fields

        private BaseScaling _scaling;
        private BaseRmsValues _rmsCalc;
        private PostProcessActions _postProc;

        #endregion
        
        #region Public Static Methods

        /// <summary>
        /// The family check comes before the firmware check, so a PowerPV instrument gets
        /// PowerPVDataProcessing whatever its firmware. Otherwise the highest threshold not above
        /// FirmwareVersionSimple decides: 115 passes 110 but not 120, which yields
        /// PQ110DataProcessing.
        /// </summary>
        public static DataProcessing CreateFrom(PQInstrument i)
        {
            if (i.Family == Family.PowerPV)
            {
                return new PowerPVDataProcessing();
            }

            ulong fwVersion = i.FirmwareVersionSimple;
            if (fwVersion >= 120)
            {
                return new PQ120DataProcessing();
            }
            else if (fwVersion >= 110)
            {
                return new PQ110DataProcessing();
            }
            else if (fwVersion >= 100)
            {
                return new PQ100DataProcessing();
            }
            else if (fwVersion >= 92)
            {
                // Firmware from 92 up to 99 is split further by build number. When no build is
                // specified, it falls back to PQ92DataProcessing.
                if (i.BuildVersionSimpleSpecified && i.BuildVersionSimple >= 529)
                {
                    return new PQ92_529DataProcessing();
                }
                return new PQ92DataProcessing();
            }

            // Firmware below 92 gets no processing object, so callers, including
            // SimpleProcessing.From, must handle null.
            return null;
        }

        /// <summary>
        /// Takes no instrument and returns the type that CreateFrom picks for firmware 92 with a
        /// build below 529 or none specified.
        /// </summary>
        internal static DataProcessing CreateMostCompatible()
        {
            return new PQ92DataProcessing();    
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Double-checked creation. The unlocked null test skips locking once the object is built,
        /// and the second test inside the lock stops two threads that both saw null from each
        /// creating an instance.
        /// </summary>
        internal BaseScaling Scaling
        {
            get
            {
                if (_scaling == null)
                {
                    lock (_scalingCreateLock)
                    {
                        if (_scaling == null)
                        {
                            _scaling = GetScalingInstance();
                        }
                    }
                }
                return _scaling;
            }
        }

        public BaseRmsValues RmsCalc
        {
            get
            {
                if (_rmsCalc == null)
                {
                    lock (_rmsCreateLock)
                    {
                        if (_rmsCalc == null)
                        {
                            // Reading Scaling here creates it first if needed, so the RMS
                            // calculator receives the shared scaling instance.
                            _rmsCalc = GetRmsCalcInstance(Scaling);
                        }
                    }
                }
                return _rmsCalc;
            }
        }

        public PostProcessActions PostProcessing
        {
            get
            {
                if (_postProc == null)
                {
                    lock (_postProcCreateLock)
                    {
                        if (_postProc == null)
                        {
                            // This receives the same Scaling instance that RmsCalc got.
                            _postProc = GetPostProcInstance(Scaling);
                        }
                    }
                }
                return _postProc;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Delegates to the simple RMS calculator, using the scaling that the RMS object itself
        /// returns; noiseCorrection is passed through unchanged.
        /// </summary>
        public double GetRms(float[] values, double noiseCorrection)
        {
            return RmsCalc.GetSimpleRmsCalculator().GetRms(RmsCalc.GetScaling(), values, noiseCorrection);
        }

        public SmartQIList<ScalarValue> GetAllScalarValues(IMeasurementData measurementData, IEnumerable<ScalarValue> existingScalars)
        {
            return RmsCalc.CalculateScalars(measurementData, existingScalars);
        }

        public List<HarmonicCalculation> GetAllHarmonicsAndVectorValues(MeasurementData measurementData)
        {
            BaseHarmonics harmonicsCalculator = RmsCalc.GetHarmonicsCalculator();
            // Keeps only measurements whose quantity type is Harmonics or SnVoltageHarmonics and
            // yields one result per match, in input order. With no matches the list is empty.
            return measurementData
                .Measurements
                .Where(meas => meas.Measurement.QuantityInfo.QuantityType == QuantityType.Harmonics || meas.Measurement.QuantityInfo.QuantityType == QuantityType.SnVoltageHarmonics)
                .Select(meas => harmonicsCalculator.GetHarmonicsAndVectors(meas.Measurement))
                .ToList();
        }

        public List<ScalarValue> GetSignalingScalars(MeasurementData measurementData, AdditionalQuantityInfo signalingInfo)
        {
            BaseHarmonics harmonics = RmsCalc.GetHarmonicsCalculator();
            List<ScalarValue> scalars = new List<ScalarValue>();
            foreach (ISingleMeasurement singleMeasurement in measurementData.Measurements)
            {
                // Unlike the harmonics method, this one leaves out SnVoltageHarmonics. Each
                // Harmonics measurement adds exactly one scalar.
                if (singleMeasurement.Measurement.QuantityInfo.QuantityType == QuantityType.Harmonics)
                {
                    scalars.Add(harmonics.GetSignalingValue(singleMeasurement.Measurement, signalingInfo));
                }
            }
            return scalars;
        }
        
        #endregion

        #region Abstract Methods

        /// <summary>
        /// The lazy properties call each factory at most once per instance and pass the shared
        /// scaling to the two factories that take it.
        /// </summary>
        protected abstract BaseScaling GetScalingInstance();

        protected abstract BaseRmsValues GetRmsCalcInstance(BaseScaling scaling);

        protected abstract PostProcessActions GetPostProcInstance(BaseScaling scaling);

        #endregion
    }
}
