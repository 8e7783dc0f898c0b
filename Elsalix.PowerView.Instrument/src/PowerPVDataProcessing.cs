/*
 * Processing for the PowerPV family, built from the plain base classes: a BaseScaling, a
 * BaseRmsValues over that scaling, and a PostProcessActions that does not use its scaling
 * argument.
 */
namespace Elsalix.PowerView.Instrument
{
    public class PowerPVDataProcessing : DataProcessing
    {
        #region Private Methods

        protected override BaseScaling GetScalingInstance()
        {
            return new BaseScaling();
        }

        protected override BaseRmsValues GetRmsCalcInstance(BaseScaling scaling)
        {
            return new BaseRmsValues(scaling);
        }

        protected override PostProcessActions GetPostProcInstance(BaseScaling scaling)
        {
            return new PostProcessActions();
        }

        #endregion
    }    
}
