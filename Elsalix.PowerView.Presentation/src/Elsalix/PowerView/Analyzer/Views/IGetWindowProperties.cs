/*
 * Declares how a float array is divided into numbered windows, each with its own start offset and
 * length.
 */
using System;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView;
using Elsalix.PowerView.Analyzer.Views;



namespace Elsalix.PowerView.Analyzer.Views
{
    interface IGetWindowProperties
    {
        int  GetNumberOfWindows(Single[] source);
        int GetWindowOffset(int windowNo);
        int GetWindowLength(int windowNo);
    }

    
}
