/*
 * Carries the mode, resolver and mouse button for a highlight event. All three can be set after
 * construction, and the parameterless constructor leaves them at their default values.
 */
using System;
using System.Windows.Forms;

namespace DravoTec.WinForms.Internal.Highlight {
	public class HighlightEventArgs : EventArgs {
		HighlightModes mode;
		IHighlightResolver resolver;
		MouseButtons mouseButton;

		public HighlightEventArgs() {
		}

		public HighlightEventArgs(HighlightModes mode) {
			this.mode = mode;
		}

		public HighlightModes Mode {
			get { return mode; }
			set { mode = value; }
		}

		public IHighlightResolver Resolver {
			get { return resolver; }
			set { resolver = value; }
		}

		public MouseButtons MouseButton {
			get { return mouseButton; }
			set { mouseButton = value; }
		}
	}
}
