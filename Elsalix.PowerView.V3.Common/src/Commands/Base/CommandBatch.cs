/*
 * Gives batch commands a Start entry point and a pair of optional completion callbacks. The
 * variants differ in what the callbacks take: a success and an error argument, a success argument
 * only, or nothing. Derived batches call FinishWithSuccess or FinishWithError when their work is
 * done; either does nothing if its callback is unset.
 */
using System;

namespace Elsalix.PowerView.V3.Common.Commands.Base
{
	/// <summary>
	/// Base class for batch commands with success and error arguments.
	/// </summary>
	public abstract class CommandBatch<TSuccess, TError> : CommandBatchBase
	{
		public Action<TSuccess> FinishedCallbackSuccess { get; set; }
		public Action<TError> FinishedCallbackError { get; set; }

		protected void FinishWithSuccess(TSuccess arg)
		{
			if (FinishedCallbackSuccess != null)
			{
				FinishedCallbackSuccess(arg);
			}
		}

		protected void FinishWithError(TError arg)
		{
			if (FinishedCallbackError != null)
			{
				FinishedCallbackError(arg);
			}
		}
	}

	/// <summary>
	/// Base class for batch commands with success argument.
	/// </summary>
	public abstract class CommandBatch<TSuccessArg> : CommandBatchBase
	{
		public Action<TSuccessArg> FinishedCallbackSuccess { get; set; }
		public Action FinishedCallbackError { get; set; }

		protected void FinishWithSuccess(TSuccessArg arg)
		{
			if (FinishedCallbackSuccess != null)
			{
				FinishedCallbackSuccess(arg);
			}
		}

		protected void FinishWithError()
		{
			if (FinishedCallbackError != null)
			{
				FinishedCallbackError();
			}
		}
	}

	/// <summary>
	/// Base class for batch commands with no arguments
	/// </summary>
	public abstract class CommandBatch : CommandBatchBase
	{
		public Action FinishedCallbackSuccess { get; set; }
		public Action FinishedCallbackError { get; set; }

		protected void FinishWithSuccess()
		{
			if (FinishedCallbackSuccess != null)
			{
				FinishedCallbackSuccess();
			}
		}

		protected void FinishWithError()
		{
			if (FinishedCallbackError != null)
			{
				FinishedCallbackError();
			}
		}
	}
	/// <summary>
	/// Start returns nothing; a batch reports its outcome through the Finish methods of the variant
	/// it derives from.
	/// </summary>
	public abstract class CommandBatchBase : ICommandBatch
	{
		public abstract void Start();
	}
}
