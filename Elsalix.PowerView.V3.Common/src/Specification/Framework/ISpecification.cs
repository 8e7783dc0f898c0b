namespace Elsalix.PowerView.V3.Common.Specification.Framework
{
    /// <summary>
    /// Public interface for creating a specification.
    /// </summary>
    public interface ISpecification<in T>
    {
        /// <summary>
        /// Abstract method for creating a rule based on passed in parameters.
        /// </summary>
        bool IsSatisfiedBy(T entity);
    }
}
