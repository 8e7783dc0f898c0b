using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// Factory which is able to determine type of symmetry group needed (regular or
    /// customized for PV) based on the instrument family passed to it.
    /// </summary>
    public class SymmetryGroupFactory : IGroupFactory<QuantityLeafGroupNode>
    {
        #region Properties
        /// <summary>
        /// Same choice as PVOrRegularProvider.GetSymmetryGroup; the two must be changed together.
        /// </summary>
        public QuantityLeafGroupNode GetGroup(Family instFamily)
        {
            if (instFamily == Family.HandheldPV)
            {
                return new PVSymmetryGroup();
            }
            else
            {
                return new SymmetryGroup();
            }
        }
        #endregion
    }
}
