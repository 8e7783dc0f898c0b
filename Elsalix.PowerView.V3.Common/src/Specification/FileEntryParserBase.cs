/*
 * Base for file-name parsers that also serve as string specifications. Subclasses supply the match
 * test and the parse, and Parse throws InvalidOperationException for any name that the test
 * rejects, before SafeParse runs. Both interface members are explicit, so callers reach them only
 * through IFileEntryParser or ISpecification.
 */
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Specification.Framework;
using Elsalix.PowerView.V3.Common.Structures;
using System;

namespace Elsalix.PowerView.V3.Common.Specification
{
    public abstract class FileEntryParserBase : IFileEntryParser, ISpecification<string>
    {
        protected abstract FileEntry SafeParse(string entry);

        bool ISpecification<string>.IsSatisfiedBy(string entity)
        {
            return IsSatisfiedBy(entity);
        }

        FileEntry IFileEntryParser.Parse(string entry)
        {
            if (!IsSatisfiedBy(entry))
            {
                throw new InvalidOperationException();
            }

            return SafeParse(entry);
        }

        protected abstract bool IsSatisfiedBy(string entry);
    }
}
