/*
 * Yields the integers 0 to count minus 1 without storing them, since Current is the position
 * itself; a count of 3 gives 0, 1, 2, and a count of zero or less gives nothing.
 */
namespace DravoTec.WinForms.Internal {
	using System.Collections;

	public sealed class CommandVirtualList : IEnumerator {

		private int count;
		private int position;

		internal CommandVirtualList(int count) {
			this.count = count;
			this.position = -1;
		}

		object IEnumerator.Current {
			get {
				return this.position;
			}
		}

		int Current {
			get {
				return this.position;
			}
		}

		bool IEnumerator.MoveNext() {
			if (this.position < (this.count - 1)) {
				this.position = this.position + 1;
				return true;
			}
			return false;
		}

		void IEnumerator.Reset() {
			this.position = -1;
		}

	}
}
