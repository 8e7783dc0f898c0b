/*
 * Combines two specifications of the same entity type into one that holds only when both of them
 * hold.
 */
namespace Elsalix.PowerView.V3.Common.Specification.Framework
{
    public class AndSpecification<TEntity> : ISpecification<TEntity>
    {
        private readonly ISpecification<TEntity> _specificationOne;
        private readonly ISpecification<TEntity> _specificationTwo;
        public AndSpecification(ISpecification<TEntity> specificationOne, ISpecification<TEntity> specificationTwo)
        {
            _specificationOne = specificationOne;
            _specificationTwo = specificationTwo;
        }

        public bool IsSatisfiedBy(TEntity entity)
        {
            // The && short-circuits, so the second specification is never evaluated once the first
            // returns false.
            return _specificationOne.IsSatisfiedBy(entity) && _specificationTwo.IsSatisfiedBy(entity);
        }
    }
}
