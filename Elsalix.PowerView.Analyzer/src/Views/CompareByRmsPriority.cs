/*
 * Orders RMS rows by ascending priority of each row's quantity, as given by
 * PQDataManager.GetPriority; priorities 2 and 5 give 2 − 5 = −3, so the first row sorts earlier.
 */
using System.Collections.Generic;

using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Orders RMS rows by the priority of their quantity
    /// </summary>
    internal class CompareByRmsPriority : IComparer<LocalizedRmsSingleRow>
    {
        public int Compare(LocalizedRmsSingleRow x, LocalizedRmsSingleRow y)
        {
            // A null on either side makes the pair compare as equal.
            if (x is null || y is null)
            {
                return 0;
            }

            QuantityInfo xInfo = x.GetQuantityInfo();
            QuantityInfo yInfo = y.GetQuantityInfo();
            int xPriority = PQDataManager.GetPriority(xInfo);
            int yPriority = PQDataManager.GetPriority(yInfo);
            return xPriority - yPriority;
        }
    }
}
