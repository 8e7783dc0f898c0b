/*
 * Combines two specifications of the same entity type into one that holds when at least one of
 * them holds.
 */
namespace Elsalix.PowerView.V3.Common.Specification.Framework
{
    public class OrSpecification<TEntity> : ISpecification<TEntity>
    {
        private readonly ISpecification<TEntity> _specificationOne;
        private readonly ISpecification<TEntity> _specificationTwo;
        public OrSpecification(ISpecification<TEntity> specificationOne, ISpecification<TEntity> specificationTwo)
        {
            _specificationOne = specificationOne;
            _specificationTwo = specificationTwo;
        }

        public bool IsSatisfiedBy(TEntity entity)
        {
            // The || short-circuits, so the second specification is skipped as soon as the first
            // returns true.
            return _specificationOne.IsSatisfiedBy(entity) || _specificationTwo.IsSatisfiedBy(entity);
        }
    }
}
