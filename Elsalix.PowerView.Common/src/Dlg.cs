/*
 * Parameterless delegate with no return value, usable for any void callback.
 */
namespace Elsalix.PowerView.Common
{
    public delegate void Dlg();
}
