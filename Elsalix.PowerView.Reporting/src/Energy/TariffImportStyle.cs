/*
 * Lists tariff import modes, starting at zero with Edit.
 */
namespace Elsalix.PowerView.Reporting.Energy
{
    public enum TariffImportStyle
    {
        Edit = 0, Add, Preview
    }
}
