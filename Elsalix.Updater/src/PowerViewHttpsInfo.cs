/*
 * Supplies the PowerView HTTPS info type, which only uses the base class's default construction.
 */
namespace Elsalix.Updater
{
    public class PowerViewHttpsInfo : BaseHttpsInfo
    {
        #region public methods 

        public PowerViewHttpsInfo()
            : base()
        { }

        #endregion
    }
}
