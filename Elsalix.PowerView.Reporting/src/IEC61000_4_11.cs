/*
 * Supplies two step-shaped limit curves through IEventCurveLimits, one per class, as PointF lists
 * where two points sharing an X make a vertical step and the last point at X = 1000000 carries the
 * final level far to the right; both classes leave the overvoltage curve empty.
 */
using System.Drawing;

namespace Elsalix.PowerView.Reporting
{
    public class IEC61000_4_11_Class2 : IEventCurveLimits
    {
        public PointF[] Undervoltage
        {
            get
            {
                // A new array is built on every read, so a caller changing its points does not
                // alter later reads.
                return new[]
                       {
                           new PointF(0.02f, 0f),
                           new PointF(0.02f, 70f),
                           new PointF(0.5f, 70f),
                           new PointF(0.5f, 90f),
                           new PointF(1000000, 90f),
                       };
            }
        }

        public PointF[] Overvoltage
        {
            get
            {
                // An empty array, not null, so callers can loop over it without a null check.
                return new PointF[] { };
            }
        }
    }

    public class IEC61000_4_11_Class3 : IEventCurveLimits
    {
        public PointF[] Undervoltage
        {
            get
            {
                // Four steps at 40, 70, 80 and 90, against Class2's two at 70 and 90.
                return new[]
                       {
                           new PointF(0.02f, 0f),
                           new PointF(0.02f, 40f),
                           new PointF(0.2f, 40f),
                           new PointF(0.2f, 70f),
                           new PointF(0.5f, 70f),
                           new PointF(0.5f, 80f),
                           new PointF(5f, 80f),
                           new PointF(5f, 90f),
                           new PointF(1000000, 90f),
                       };
            }
        }

        public PointF[] Overvoltage
        {
            get
            {
                return new PointF[] { };
            }
        }
    }
}
