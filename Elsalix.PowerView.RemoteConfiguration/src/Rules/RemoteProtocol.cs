/*
 * Base for every request and reply exchange with the instrument. A subclass supplies the parser
 * rule (CreateRule) and the object it fills (Instance); this class builds the matching error rule,
 * the default command and the reply check. GetParserResult classifies a reply without touching
 * Instance, and SetResponse is the step that deserializes into it, so SetResponse fits only a
 * reply that checked as Success.
 */
using System;
using Elsalix.PowerView.RemoteConfiguration.Data;
using Elsalix.PowerView.RemoteConfiguration.Parser;

namespace Elsalix.PowerView.RemoteConfiguration.Rules
{
    /// <summary>
    ///     Base class for all of the protocols for remote communication.
    /// </summary>
    public abstract class RemoteProtocol<T> : IRemoteProtocol
        where T : new()
    {
        readonly RemoteData _remoteData;
        ParserRule<T> _cachedRule;
        IParserRule<ErrorInfo> _cachedErrorRule;

        public RemoteProtocol(RemoteData setup)
        {
            _remoteData = setup;
        }

        protected virtual RemoteData RemoteData
        {
            get { return _remoteData; }
        }

        /// <summary>
        /// When false, Rule and ErrorRule build a new rule on every access instead of reusing the
        /// cached one.
        /// </summary>
        protected virtual bool ShouldCacheRule
        {
            get { return true; }
        }

        protected virtual IParserRule<T> Rule
        {
            get
            {
                if (!ShouldCacheRule)
                    return CreateRule();

                _cachedRule = _cachedRule ?? CreateRule();
                return _cachedRule;
            }
        }

        protected virtual IParserRule<ErrorInfo> ErrorRule
        {
            get
            {
                if (!ShouldCacheRule)
                    return CreateErrorRule();

                _cachedErrorRule = _cachedErrorRule ?? CreateErrorRule();
                return _cachedErrorRule;
            }
        }

        /// <summary>
        /// Reuses the rule's first two placeholder characters, so a rule starting 'IN' gets
        /// 'IN:err{4}', read as a hex UInt16 ErrorCode. Because this reads Rule, CreateRule must
        /// already work when the error rule is built.
        /// </summary>
        protected virtual IParserRule<ErrorInfo> CreateErrorRule()
        {
            return new ParserRule<ErrorInfo>("ErrorInfoRule", 
                Rule.Placeholder.Substring(0, 2) + ":err{4}",
                Map.Field("ErrorCode").Hex<UInt16>());
        }

        protected abstract ParserRule<T> CreateRule();
        protected abstract T Instance { get; }

        string _name;
        public virtual string Name
        {
            get
            {
                // For InrushRecorderQueryProtocol this gives 'InrushRecorderQuery', which
                // subclasses also pass as the rule's name.
                _name = _name ?? GetType().Name.Replace("Protocol", "");
                return _name;
            }
        }

        public virtual string GetCommand()
        {
            return Rule.Placeholder.Substring(0, 2) + "????";
        }

        public virtual IParserResult GetParserResult(string response)
        {
            if (string.IsNullOrEmpty(response))
                return new ParserResult(ResultType.NotEnoughData);

            var resultMatch = Rule.CheckMatching(response);
            var errorResult = ErrorRule.CheckMatching(response);

            // Both rules run on every reply. For example, result NotEnoughData with error NoMatch
            // waits for more data. Result Match or NoMatch with error Match falls to the final
            // branch and becomes SpecificError. Result Match with error NotEnoughData also waits.
            if (resultMatch == MatchType.Match && errorResult == MatchType.NoMatch)
                return ParserResult.Success;
            else if (resultMatch == MatchType.NoMatch && errorResult == MatchType.NoMatch)
                return new ParserResult(ResultType.FailedParsingResponse);
            else if ((resultMatch == MatchType.NotEnoughData && errorResult != MatchType.Match)
                || errorResult == MatchType.NotEnoughData)
                return ParserResult.NotEnoughData;
            else
            {
                var parsedError = ErrorRule.Deserialize(response, new ErrorInfo());
                return new ParserResult(ResultType.SpecificError, parsedError.ErrorCode, GetErrorMessage(parsedError));
            }
        }

        public virtual void SetResponse(string response)
        {
            Rule.Deserialize(response, Instance);
        }

        protected virtual string GetErrorMessage(ErrorInfo info)
        {
            return "";
        }
    }
}
