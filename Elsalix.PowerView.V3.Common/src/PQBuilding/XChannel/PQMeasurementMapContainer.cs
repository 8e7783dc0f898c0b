/*
 * Maps one measurement to a precompiled XPath that is evaluated against each record. GetFloat
 * selects the node and parses its text, returning NaN when the node is missing or the text does
 * not parse. IsValid only checks that the node exists.
 */
using System;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    public class PQMeasurementMapContainer : IMeasurementMapContainer
    {
        private readonly XPathExpression _compiledExpression;

        public Func<float, float> Transformation { get; private set; }
        public PQMeasurement PQMeasurement { get; private set; }

        /// <summary>
        /// The default transformation is the identity function.
        /// </summary>
        public PQMeasurementMapContainer(PQMeasurement pqMeasurement, XPathExpression compiledExpression) : this(pqMeasurement, compiledExpression, x => x)
        {
        }

        public PQMeasurementMapContainer(PQMeasurement pqMeasurement, XPathExpression compiledExpression,  Func<float, float> transformation)
        {
            Transformation = transformation;
            _compiledExpression = compiledExpression;
            PQMeasurement = pqMeasurement;
        }

        public float GetFloat(XPathNavigator nav, float[] floats = null)
        {
            var performance = nav.SelectSingleNode(_compiledExpression);
            // NaN marks a missing or unparseable value, so a gap stays distinct from a real zero.
            var re = Single.NaN;
            if (performance == null)
            {
                return re;
            }

            // An out argument is always assigned by the callee, even on failure, so NaN has to be
            // restored here.
            if (!performance.Value.TryParseFloat(out re))
            {
                re = Single.NaN;
            }

            return re;
        }

        public bool IsValid(XPathNavigator nav)
        {
            return nav.SelectSingleNode(_compiledExpression) != null;
        }

        /// <summary>
        /// Always empty: this map finds its node through the compiled expression, not through a
        /// shared XPath key.
        /// </summary>
        public string XPath => string.Empty;
    }
}
