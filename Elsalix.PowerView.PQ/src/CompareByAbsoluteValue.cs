/*
 * Orders floats by magnitude alone, so -5 and 5 compare equal. NaN and infinities become
 * float.MaxValue first and sort as largest. An ArithmeticException is logged and treated as a tie.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ
{
    public class CompareByAbsoluteValue : IComparer<float>
    {
        public int Compare(float fx, float fy)
        {
            try
            {
                if (!fx.IsFinite()) fx = float.MaxValue;
                if (!fy.IsFinite()) fy = float.MaxValue;

                return Math.Sign(Math.Abs(fx) - Math.Abs(fy));
            }
            catch (ArithmeticException arEx)
            {
                Log.WriteException(this, arEx);
                return 0;
            }
        }
    }
}
