using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Controls
{
    /// <summary>
    /// Gives the label a vector diagram writes beside the vector of a quantity.
    /// </summary>
    public interface IQUantityDisplayVectorText
    {
        string GetText(QuantityInfo qInfo);
    }
}
