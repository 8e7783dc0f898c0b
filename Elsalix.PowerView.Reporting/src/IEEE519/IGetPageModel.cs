/*
 * Small contracts that return a criteria string or a typed page model.
 */
namespace Elsalix.PowerView.Reporting.IEEE519
{
    interface IGetCriteriaString
    {
        string GetCriteriaString();
    }
    
    /// <summary>
    /// Covariant in T, so an IGetPageModel of a derived type can be used where one of its base type
    /// is expected.
    /// </summary>
    public interface IGetPageModel<out T>
    {
        T GetModel();
    }
}
