/*
 * Provides the shared plumbing for instrument commands: the command text is sent as ASCII, reply
 * bytes are appended to a buffer, and derived classes decide from that buffer when the command has
 * finished and whether it failed. When callbacks are triggered, the base checks success first,
 * then error. The three CommandBase variants route each outcome to an optional Action taking a
 * success and error argument, a success argument only, or nothing. Unset callbacks are skipped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Elsalix.PowerView.V3.Common.Commands.Base
{
	/// <summary>
	/// Base class for commands with success and error arguments.
	/// </summary>
	public abstract class CommandBase<TSuccess,TError> : CommandBaseAbstract
	{
		public Action<TSuccess> FinishedCallbackSuccess { get; set; }
		public Action<TError> FinishedCallbackError { get; set; }

		public abstract TSuccess GetSuccessArgument();
		public abstract TError GetErrorArgument();

		protected sealed override void FinishedCallbackSuccessProvider()
		{
			if (FinishedCallbackSuccess != null)
			{
				// The success argument is computed only when a callback is set.
				FinishedCallbackSuccess(GetSuccessArgument());
			}
		}

		protected sealed override void FinishedCallbackErrorProvider()
		{
			if (FinishedCallbackError != null)
			{
				FinishedCallbackError(GetErrorArgument());
			}
		}
	}

	/// <summary>
	/// Base class for commands with success argument.
	/// </summary>
	public abstract class CommandBase<TSuccess> : CommandBaseAbstract
	{
		public Action<TSuccess> FinishedCallbackSuccess { get; set; }
		public Action FinishedCallbackError { get; set; }

		public abstract TSuccess GetSuccessArgument();

		protected sealed override void FinishedCallbackSuccessProvider()
		{
			if (FinishedCallbackSuccess != null)
			{
				FinishedCallbackSuccess(GetSuccessArgument());
			}
		}

		protected sealed override void FinishedCallbackErrorProvider()
		{
			if (FinishedCallbackError != null)
			{
				FinishedCallbackError();
			}
		}
	}

	/// <summary>
	/// Base class to support interface ICommand.
	/// </summary>
	public abstract class CommandBase : CommandBaseAbstract
	{
		public Action FinishedCallbackSuccess { get; set; }
		public Action FinishedCallbackError { get; set; }

		protected sealed override void FinishedCallbackSuccessProvider()
		{
			if (FinishedCallbackSuccess != null)
			{
				FinishedCallbackSuccess();
			}
		}

		protected sealed override void FinishedCallbackErrorProvider()
		{
			if (FinishedCallbackError != null)
			{
				FinishedCallbackError();
			}
		}
	}

	public abstract class CommandBaseAbstract : ICommand
	{
		public Action TimeoutCallback { get; set; }
		/// <summary>
		/// Holds every byte received for this command; it is only appended to here, so each
		/// finished check sees the whole reply so far.
		/// </summary>
		protected readonly List<byte> InternalData;

		protected CommandBaseAbstract()
		{
			InternalData = new List<byte>();
		}

		public byte[] GetCommand()
		{
			return Encoding.ASCII.GetBytes(GetCommandString());
		}

		protected abstract void FinishedCallbackSuccessProvider();
		protected abstract void FinishedCallbackErrorProvider();
		public abstract string GetCommandString();
		protected abstract bool IsFinishedSuccessful();

		public virtual bool IsFinished()
		{
			// A command counts as finished when either check is true; IsFinishedWithError is false
			// unless a derived class overrides it.
			return IsFinishedSuccessful() || IsFinishedWithError();
		}

		public int GetErrorArgument()
		{
			// The lookbehind takes the two characters after the first semicolon and reads them as
			// hexadecimal, e.g. a reply ending ;1F gives 31; no semicolon or non-hex characters
			// give 0.
			var sErrorCode = MatchInternalDataToRegex("(?<=;).{2}").Value;
			int errorValue;
			if (sErrorCode == "" || !int.TryParse(sErrorCode, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out errorValue))
			{
				return 0;
			}
			return errorValue;
		}

		void ICommand.TriggerFinishCallbacks()
		{
			// Success is tested first, so if both outcomes hold only the success callback runs; if
			// neither holds, nothing runs.
			if (IsFinishedSuccessful())
			{
				FinishedCallbackSuccessProvider();
			}
			else if (IsFinishedWithError())
			{
				FinishedCallbackErrorProvider();
			}
		}

		public void TriggerTimeoutCallback()
		{
			if (this.TimeoutCallback != null)
			{
				TimeoutCallback();
			}
		}

		protected Match MatchInternalDataToRegex(string regex)
		{
			return Regex.Match(ReceivedData, regex, RegexOptions.Compiled | RegexOptions.IgnoreCase);
		}

		internal string ReceivedData
		{
			get
			{
				// The whole buffer is decoded again on each read; ASCII decoding turns bytes above
				// 0x7F into question marks.
				return Encoding.ASCII.GetString(InternalData.ToArray());
			}
		}

		public virtual void HandleReceivedBytes(byte[] data)
		{
			InternalData.AddRange(data);
		}

		protected virtual bool IsFinishedWithError()
		{
			return false;
		}
	}
}
