/*
 * Match outcomes for input strings, plus an internal interface that returns one.
 */
namespace Elsalix.PowerView.RemoteConfiguration.Parser
{
    public enum MatchType
    {
        NoMatch,
        Match,
        NotEnoughData
    }

    interface IMatchInfo
    {
        MatchType CheckMatching(string s);
    }
}
