/*
 * Orders DeltaInfo items by the magnitude of Value, with any NaN Value set to zero before
 * comparing.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ
{
    public class CompareByAbsoluteValueDi : IComparer<DeltaInfo>
    {
        #region IComparer Members

        public int Compare(DeltaInfo fx, DeltaInfo fy)
        {
            try
            {
                if (float.IsNaN(fx.Value)) { fx.Value = 0; }
                if (float.IsNaN(fy.Value)) { fy.Value = 0; }
                // For example, -3 against 2 gives Sign(3 - 2) = 1. Two infinite values subtract to
                // NaN, which makes Math.Sign throw.
                return Math.Sign(Math.Abs(fx.Value) - Math.Abs(fy.Value));
            }
            catch (ArithmeticException e)
            {
                Log.WriteException(this, e);
                // Such pairs count as equal.
                return 0;
            }
        }

        #endregion
    }
}
