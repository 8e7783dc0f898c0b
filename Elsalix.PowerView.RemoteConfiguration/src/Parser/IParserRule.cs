/*
 * Rule contract with a placeholder and expected length: it checks matches, diffs two strings, and
 * converts between text and T.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.RemoteConfiguration.Parser
{
    public interface IParserRule<T>
    {
        string Placeholder { get; }
        int ExpectedLength { get; }

        IEnumerable<PropertyDifference> GetDifferentProperties(string current, string previous);

        MatchType CheckMatching(string input);

        T Deserialize(string input, T instance);

        string Serialize(T input);
    }
}
