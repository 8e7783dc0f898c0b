/*
 * Supplies the limit curves and chart settings for an event chart. GenerateLogspace yields 100
 * inputs evenly spaced on a log10 scale. Undervoltage and Overvoltage map each input to a point: X
 * is the input times 1.2/20, and Y comes from a private function. Each function takes ten times
 * the log10 of the input, evaluates a polynomial, and clamps the result. The sequences are lazy,
 * so every enumeration recomputes all points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Elsalix.PowerView.Reporting.Curves
{


    /// <summary>
    /// Describes the CBEMA curve.
    /// </summary>
    /// <seealso cref="Reporting.Curves.IEventCurveLimits" />
    public class CbemaCurveLimits : IEventCurveLimits
    {
        /// <summary>
        /// A new settings object is built on each read, so a caller that changes one cannot affect
        /// later reads.
        /// </summary>
        public EventCurveSettings CurveSettings => new EventCurveSettings
        {
            XAxisMinLogValue = -5,
            XAxisNumberOfLines = 10,
            NominalRange = 400,
            CyclesGridMax = 3,
            CyclesGridMin = -2
        };

        /// <summary>
        /// Gets the undervoltage curve.
        /// </summary>
        /// <value>
        /// The undervoltage curve.
        /// </value>
        public IEnumerable<PointF> Undervoltage
        {
            get
            {
                // Inputs run from 0.5 to 1e7, so X runs from 0.03 to 600000; for example, input 20
                // gives X = 1.2.
                return GenerateLogspace(0.5, 10000000, 100).Select(i => new PointF((float)(i / 20 * 1.2), UndervoltageFcn(i)));
            }
        }

        private static float UndervoltageFcn(double i)
        {
            // The input becomes ten times its log10: 0.5 gives about -3.01, 1 gives 0 and 1e7
            // gives 70.
            i = Math.Log10(i) * 10;

            // Every input of 10^2.2 (about 158.5) or more gives the flat value 87 without
            // evaluating the cubic.
            if (i >= 22)
            {
                return 87;
            }

            // At i = 0 (input 1) this is 297094 / 10040, about 29.59.
            var undervoltage = (75 * Math.Pow(i, 3) - 4381 * Math.Pow(i, 2) + 86462 * i + 297094) / 10040;

            // The cubic result is clamped to the range 0 to 87.
            if (undervoltage < 0)
            {
                return 0;
            }

            if (undervoltage > 87)
            {
                return 87;
            }

            return (float)undervoltage;
        }

        /// <summary>
        /// Gets the overvoltage curve.
        /// </summary>
        /// <value>
        /// The overvoltage curve.
        /// </value>
        public IEnumerable<PointF> Overvoltage
        {
            get
            {
                // The lower bound 0.001 starts this curve at X = 0.00006, well left of the
                // undervoltage curve's first point.
                return GenerateLogspace(0.001, 10000000, 100).Select(i => new PointF((float)(i / 20 * 1.2), OvervoltageFcn(i)));
            }
        }

        private static float OvervoltageFcn(double i)
        {

            i = Math.Log10(i) * 10;

            // Inputs of 10^1.3 (about 19.95) or more return the flat value 106.
            if (i >= 13)
            {
                return 106; 
            }

            // After the shift, the argument runs from 1 (at input 0.001) to just under 44.
            i = i + 31;

            // At the first point (shifted i = 1) this is about 399.92, just under the 400 cap.
            double overvoltage = -0.000052937946 * Math.Pow(i, 4) + 0.003475635501 * Math.Pow(i, 3) + 0.16635099000300 * Math.Pow(i, 2) - 16.59532927786 * i + 416.35006644936;

            // The quartic result is clamped to the range 106 to 400.
            if (overvoltage < 106)
            {
                return 106;
            }

            if (overvoltage > 400)
            {
                return 400;
            }

            return (float)overvoltage;
        }

        /// <summary>
        /// Both bounds must be positive for Log10 to give finite values. The output includes both
        /// bounds. For 0.5 to 1e7 with 100 points, the log step is (7 + 0.301) / 99, about 0.0737.
        /// </summary>
        private static IEnumerable<double> GenerateLogspace(double @from, double to, int numPoints)
        {
            double logFrom = Math.Log10(@from);
            double logTo = Math.Log10(to);
            double factor = (logTo - logFrom) / (numPoints - 1);
            for (int i = 0; i < numPoints; i++)
                yield return Math.Pow(10, logFrom + factor * i);
        }
    }
}
