/*
 * Outcome of parsing a response: error flag, numeric code, message and category.
 */
using System;

namespace Elsalix.PowerView.RemoteConfiguration.Rules
{
    public interface IParserResult
    {
        bool IsError { get; }
        ushort Code { get; }
        string Message { get; }
        ResultType Type { get; }
    }
}
