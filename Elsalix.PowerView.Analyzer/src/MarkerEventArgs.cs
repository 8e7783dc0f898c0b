/*
 * Event data naming a point and the annotation it applies to. The parameterless constructor leaves
 * Point empty and AnnotationType at its default value.
 */
using System;
using System.Drawing;
using Elsalix.PowerView.Analyzer.ChartAnnotations;

namespace Elsalix.PowerView.Analyzer
{
    internal class MarkerEventArgs : EventArgs
    {
        public Point Point { get; }
        public AnnotationType AnnotationType { get; }

        public MarkerEventArgs()
        {
        }

        public MarkerEventArgs(Point point, AnnotationType annotationType)
        {
            Point = point;
            AnnotationType = annotationType;
        }
    }
}
