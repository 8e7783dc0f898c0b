/*
 * Declares whether load unbalance is supported.
 */
namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
    internal interface ILoadUnbalanceSupported
    {
        bool IsSupported();
    }
}
