/*
 * Hosts dockable bars directly inside a client control: the constructor treats the frame client as
 * that control and keeps its child collection, and Add, RemoveBar and DeleteAll keep this
 * collection in step with the bar list held by DockableFrameCore before or after delegating to the
 * base. After each add, PostAdd asks the ambient display to recalculate the layout.
 */
namespace DravoTec.WinForms.Internal
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
    using System.ComponentModel;

	public sealed class DockableFrame : DockableFrameCore
	{
		private Control frm;
		private Control.ControlCollection controls;

		/// <summary>
		/// The client must also be a Control, since the cast throws otherwise.
		/// </summary>
		internal DockableFrame (IFrameClient cli) : base (cli)
		{
			frm = (Control)cli;
			controls = frm.Controls;
		}

		public override void	Add (IDockableBar bar, bool designMode)
		{
			Control c = (Control)bar.Control;

			// Bars added while designing are disabled so their controls do not take user input on
			// the design surface.
			if (designMode)
				c.Enabled = false;

			controls.Add (c);
			base.Add (bar, designMode);

			// A bar added to a hidden frame is told so right away, keeping its visibility state in
			// line with the host.
			bar.BarEvent (BarEvent.ParentVisible, frm.Visible);
		}

		public override void PostAdd (IDockableBar bar)
		{
			((IAmbientDisplay)Ambient).RecalcLayout ();
		}

		public override void DeleteAll (bool disposing, object controlMain)
		{
			if (disposing)
			{
                // Disposing a child removes it from its parent's collection, so walking backwards
                // keeps the remaining indices valid.
                for (int i = controls.Count-1;  i >= 0;  i--)
				{
					Control item = controls[i];
					item.Dispose ();
				}
			}

			controls.Clear ();
			if (disposing)
			{
				foreach (object o in Bars)
				{
					IDisposable d = o as IDisposable;
					if (d != null)
						d.Dispose ();
				}
			}

			base.DeleteAll (disposing, controlMain);
		}

		public override void	RemoveBar (IDockableBar barImpl)
		{
			controls.Remove ((Control)barImpl.Control);
			base.RemoveBar (barImpl);
		}

        internal Control.ControlCollection Controls
        {
            get
            {
                return controls;
            }
            set
            {
                controls = value;
            }
        }

        internal Control Container
        {
            get
            {
                return frm;
            }
        }

        public override Rectangle OutsideRectangle
        {
			get { return frm.DisplayRectangle; }
			// Assignments are ignored; the rectangle always follows the host's display rectangle.
			set { }
		}
	}
}
