using System;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;


namespace Elsalix.PowerView.Analyzer {
	/// <summary>
	/// Event args specific to file opens. They add nothing to PQDataEventArgs.
	/// </summary>
	public class PQDataFileEventArgs : PQDataEventArgs {
		public PQDataFileEventArgs(PQData pqData)
			: base(pqData) {
		}

		
	}
	/// <summary>
	/// A piece of work that can be started and cancelled.
	/// </summary>
	public interface IWorker {
		void DoWork();
		void CancelWork();
	}

	/// <summary>
	/// Worker meant to open a PQ data file and report the result through FileOpened or FileInvalid.
	/// </summary>
	public class OpenFileWorker : IWorker{
		public event EventHandler<PQDataEventArgs> FileOpened;
		protected void OnFileOpened(PQData pqData) {
			// The handler is copied first so that a concurrent unsubscribe cannot leave it null
			// before the call.
			var handler = FileOpened;
			if(handler != null)
				handler(this, new PQDataEventArgs(pqData));
		}

		public event EventHandler FileInvalid;
		protected void OnFileInvalid() {
			var handler = FileInvalid;
			if(handler != null)
				handler(this, EventArgs.Empty);
		}


		string _fileName;
		public OpenFileWorker(string fileName) {
			_fileName = fileName;
		}

		#region IWorker Members

		public void DoWork() {
		}


		public void CancelWork()
		{
		}

		#endregion
	}
}
