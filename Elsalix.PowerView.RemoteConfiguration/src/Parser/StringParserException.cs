/*
 * Exception thrown by ParserRule, carrying a context message with the original error as its inner
 * exception.
 */
using System;

namespace Elsalix.PowerView.RemoteConfiguration.Parser
{
	public class StringParserException : Exception
	{
		public StringParserException(string msg, Exception innerException)
			: base(msg, innerException)
		{
		}
	}
}
