/*
 * Picks a parser for an entry string by walking linked handlers: the first whose specification the
 * entry satisfies returns its subclass's parser, otherwise the entry passes to the successor.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.ChainOfResponsibility
{
    public abstract class RecordTypeHandler
    {
        private RecordTypeHandler Successor { get; set; }
        protected readonly ISpecification<string> Specification;

        protected abstract IFileEntryParser GetParser();

        protected RecordTypeHandler(ISpecification<string> specification)
        {
            Specification = specification;
        }

        public void SetSuccessor(RecordTypeHandler successor)
        {
            Successor = successor;
        }

        public IFileEntryParser TryGetParser(string entry)
        {
            if (Specification.IsSatisfiedBy(entry))
            {
                return GetParser();
            }

            // Without a successor the chain ends, and an entry that no handler matches yields
            // null.
            return Successor?.TryGetParser(entry);
        }

    }
}
