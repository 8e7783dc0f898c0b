/*
 * Maps one measurement to a value taken from a float array by an injected extractor. The navigator
 * is ignored by both methods, and every container reports itself as valid. Without a
 * transformation, the identity function is stored.
 */
using System;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    
    public class PQMeasurementMapContainer64 : IMeasurementMapContainer
    {
        #region private variable

        private readonly Func<float[], float> _valueExtractor;

        #endregion
        public string XPath { get; }

        public Func<float, float> Transformation { get; }

        public PQMeasurement PQMeasurement { get; }

        public PQMeasurementMapContainer64(Func<float[], float> valueExtractor, PQMeasurement pqMeasurement, string xPath)
            : this(valueExtractor, pqMeasurement, x => x, xPath)
        { }

        public PQMeasurementMapContainer64(Func<float[], float> valueExtractor, PQMeasurement pqMeasurement, Func<float, float> transformation, string xPath)
        {
            _valueExtractor = valueExtractor;
            XPath = xPath;
            Transformation = transformation;
            PQMeasurement = pqMeasurement;
        }

        /// <summary>
        /// Hands floats straight to the extractor. The extractors in the harmonic configs index the
        /// array, so callers must pass one.
        /// </summary>
        public float GetFloat(XPathNavigator nav, float[] floats = null)
        {
            return _valueExtractor(floats);
        }

        public bool IsValid(XPathNavigator nav)
        {
            return true;
        }
    }

}
