/*
 * Links a PQMeasurement to an XPath and a float-to-float Transformation, checks validity and reads
 * floats from a navigator through an optional array.
 */
using System;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    public interface IMeasurementMapContainer
	{
		PQMeasurement PQMeasurement { get; }
		Func<float, float> Transformation { get; } 
		float GetFloat(
			XPathNavigator nav,
			float[] floats = null);
        bool IsValid(
            XPathNavigator nav);
        string XPath { get; }
    }
}
