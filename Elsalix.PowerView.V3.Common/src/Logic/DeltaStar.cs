/*
 * Maps an id to a scale factor: id 0 gives 1, id 1 gives √3 (about 1.732), id 2 gives 1/√3 (about
 * 0.577), and any other id gives 1.
 */
using System;

namespace Elsalix.PowerView.V3.Common.Logic
{
    public class DeltaStar
    {
        public float GetValueById(int id)
        {
            switch (id)
            {
                case 0:
                    return 1.0f;
                case 1:
                    return (float) Math.Sqrt(3);
                case 2:
                    return (float) (1/Math.Sqrt(3));
                default:
                    return 1.0f;
            }
        }
    }
}
