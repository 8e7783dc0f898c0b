/*
 * Produces a Guid from an input string, with or without a seed.
 */
using System;

namespace Elsalix.PowerView.V3.Common.Interfaces
{
    public interface IGenerateGuid
    {
        Guid Get(string input);
        Guid Get(string input, string seed);
    }
}
