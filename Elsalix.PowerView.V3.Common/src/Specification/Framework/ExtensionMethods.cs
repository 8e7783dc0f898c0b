/*
 * Adds fluent Or and And extensions to any ISpecification, so a.And(b).Or(c) builds
 * OrSpecification(AndSpecification(a, b), c), a tree of composites that evaluates left to right.
 */
namespace Elsalix.PowerView.V3.Common.Specification.Framework
{
    public static class ExtensionMethods
    {
        public static ISpecification<TEntity> Or<TEntity>(this ISpecification<TEntity> specificationOne, ISpecification<TEntity> specificationTwo)
        {
            return new OrSpecification<TEntity>(specificationOne, specificationTwo);
        }

        public static ISpecification<TEntity> And<TEntity>(this ISpecification<TEntity> specificationOne, ISpecification<TEntity> specificationTwo)
        {
            return new AndSpecification<TEntity>(specificationOne, specificationTwo);
        }
    }
}
