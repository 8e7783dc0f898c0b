/*
 * Carries the outcome of checking a reply: a ResultType and, for errors, a numeric code and a
 * message. The fields are readonly, so the shared Success and NotEnoughData instances cannot be
 * changed by whoever receives them.
 */
using System;
using Elsalix.PowerView.RemoteConfiguration.Parser;

namespace Elsalix.PowerView.RemoteConfiguration.Rules
{
	public class ParserResult : IParserResult
	{
		readonly string _errMsg = "";
		private readonly ResultType _errorType;
		private readonly ushort _errorCode;

		public static ParserResult Success { get { return _success; } }
		public static ParserResult NotEnoughData { get { return _notEnough; } }

		/// <summary>
		/// True for every type except Success and NotEnoughData, for example InstrumentBusy,
		/// FailedParsingResponse or SpecificError.
		/// </summary>
		public bool IsError
		{
			get { return Type != ResultType.Success && Type != ResultType.NotEnoughData; }
		}

		public ResultType Type
		{
			get { return _errorType; }
		}

		public ushort Code
		{
			get { return _errorCode; }
		}

		public string Message
		{
			get { return _errMsg; }

		}

		/// <summary>
		/// Shortcut for errors reported by the device; the type is always SpecificError.
		/// </summary>
		public ParserResult(ushort errorCode, string message)
			: this(ResultType.SpecificError, errorCode, message)
		{
		}

		public ParserResult(ResultType errorType)
			: this(errorType, 0, "")
		{
		}

		public ParserResult(ResultType errorType, ushort errorCode, string message)
		{
			_errorType = errorType;
			_errMsg = message;
			_errorCode = errorCode;
		}

		static readonly ParserResult _success = new ParserResult(ResultType.Success);
		static readonly ParserResult _notEnough = new ParserResult(ResultType.NotEnoughData);
	}
}
