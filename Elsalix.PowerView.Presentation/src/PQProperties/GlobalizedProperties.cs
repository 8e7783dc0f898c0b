/*
 * Adds IsValidData, letting each wrapper report whether it holds data.
 */
namespace Elsalix.PowerView.Presentation.PQProperties
{
    public abstract class GlobalizedProperties : GlobalizedObject
    {
        public abstract bool IsValidData();
    }
}
