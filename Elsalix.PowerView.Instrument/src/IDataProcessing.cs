/*
 * Contract for values computed from measurement data: harmonic and vector results, the full scalar
 * set, signaling scalars, and an RMS over a float sample array with a noise correction.
 * GetAllScalarValues takes the IMeasurementData interface, while the other data methods need the
 * concrete MeasurementData.
 */
using Elsalix.PowerView.PQ;
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Instrument
{
    public interface IDataProcessing
    {
        List<HarmonicCalculation> GetAllHarmonicsAndVectorValues(MeasurementData measurementData);

        SmartQIList<ScalarValue> GetAllScalarValues(IMeasurementData measurementData, IEnumerable<ScalarValue> existingScalars);

        List<ScalarValue> GetSignalingScalars(MeasurementData measurementData, AdditionalQuantityInfo signalingInfo);

        Double GetRms(Single[] values, Double noiseCorrection);
    }
}
