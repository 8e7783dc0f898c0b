/*
 * Parameterless delegate returning an object, so callers must cast the result.
 */
namespace Elsalix.PowerView.Common
{
    public delegate object DlgR();
}
