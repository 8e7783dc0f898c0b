/*
 * Simulates a device handshake for tests in place of a real serial port. OpenDevice starts the
 * sequence at baud-rate detection. Each WriteToPort checks the written bytes against the one
 * message the current step expects; a match queues a one-byte reply and advances the step.
 * ReadInputBytes then hands back the queued reply.
 */
using System;
using System.Windows.Forms;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Connections {
	/// <summary>
	/// This class simulates serial port communication. It is intended to be used for 
	/// testing purposes.
	/// </summary>
	public class MockPortWrapper : PortWrapper {

		private readonly BinaryQueue _buffer = new BinaryQueue();
		/// <summary>
		/// Set by OpenDevice and cleared by ClosePort; WriteToPort throws while it is false.
		/// </summary>
		private bool _open = false;

		private enum State {
			Idle,
			BaudRateDetect,
			Boot32,
			Loader1,
			Loader1ready,
			Loader2
		}

		/// <summary>
		/// The setter logs and stores only real transitions, so assigning the current state does
		/// nothing.
		/// </summary>
		private State _state {
			get { return __state; }
			set {
				if (__state != value) {
					Log.WriteLine(this, "State changed: from ", __state.ToString(), " to ", value.ToString());
					__state = value;
				}
			}
		}

		private State __state;

		public MockPortWrapper() {

		}

		/// <summary>
		/// Removes and returns everything queued since the last write.
		/// </summary>
		protected override byte[] ReadInputBytes() {
			return _buffer.DequeueAll();
		}

		protected override void ClosePort() {
			_open = false;
			_state = State.Idle;
		}

		protected override bool IsOpen {
			get {
				return _open;
			}
		}

		protected override void ClearBuffers() {
			_buffer.Clear();
		}

		protected override bool WriteToPort(byte[] buffer) {

			if (!_open)
				throw new InvalidOperationException();

			Log.WriteLine(this, "WriteToPort");
			// Clearing first means a read sees only the reply to the latest write, and a
			// non-matching write leaves nothing to read.
			_buffer.Clear();

			// A write that matches nothing returns false and keeps the state; Idle and Loader2
			// have no case, so every write in them fails.
			switch (_state) {
				case State.BaudRateDetect:
					if (IsEqual(buffer, 0)) {
						Enqueue(0xD5);
						_state = State.Boot32;
						return true;
					}
					break;
				case State.Boot32:
					if (buffer.Length == 32) {
						Enqueue(0x11);
						_state = State.Loader1;
						return true;
					}
					break;
				case State.Loader1:
					// 0x7E0 is 2016 bytes.
					if (buffer.Length == 0x7E0) {
						Enqueue(0x22);
						_state = State.Loader1ready;
						return true;
					}
					break;
				case State.Loader1ready:
					if (IsEqual(buffer, 'S')) {
						Enqueue('s');
						_state = State.Loader2;
						return true;
					}
					break;
			}

			return false;
		}

		private void Enqueue(byte b) {
			Log.WriteLine(this, "Enqueue ", b.ToString());
			_buffer.Enqueue(b);
		}

		private void Enqueue(char c) {
			Log.WriteLine(this, "Enqueue ", c.ToString());
			_buffer.Enqueue(c);
		}

		private bool IsEqual(byte[] buffer, byte b) {
			// Matches a single-byte buffer only, so {0, 0} does not equal 0.
			return buffer.Length == 1 && buffer[0] == b;
		}

		private bool IsEqual(byte[] buffer, char b) {
			return IsEqual(buffer, (byte)b);
		}

		/// <summary>
		/// The parameters are ignored; opening always succeeds and restarts the handshake.
		/// </summary>
		protected override bool OpenDevice(ICommunicationParameters commParameters) {
			_open = true;
			_state = State.BaudRateDetect;
			return _open;
		}

		public override int WatchdogTimeMs {
			get { return 10000; }
		}
	}
}
