// Event data of the command collection (command pushed, changed, measured or queried), written from its callers.
using System;
using System.Drawing;

namespace DravoTec.WinForms.Internal
{
	/// <summary>What a command event reports.</summary>
	public enum CommandEventNotify
	{
		Command = 0,
		Change = 1,
		Measure = 2,
		QueryCount = 3,
		DefaultResponse = 0,
		EvaluateNrOfPrimitives = 5,
		PassEvent = 6,
	}

	/// <summary>
	/// Data of a command event: nID is the command, nID2 its sub-command or the answer of a query,
	/// nPos/nPos2 the positions of a change; handlers may stop further processing with bContinue.
	/// </summary>
	public class CommandsEventArgs : EventArgs
	{
		public int nID;
		public int nID2;
		public int nPos;
		public int nPos2;
		public CommandEventNotify nNotify;
		public IUIObject uiObject;
		public object control;
		public bool bContinue = true;
		public Size size;

		public CommandsEventArgs(int id, int id2)
		{
			nID = id;
			nID2 = id2;
			nPos = -1;
			nPos2 = -1;
		}

		public CommandsEventArgs(object control, int id, int id2, int pos, int pos2)
		{
			this.control = control;
			nID = id;
			nID2 = id2;
			nPos = pos;
			nPos2 = pos2;
			nNotify = CommandEventNotify.Change;
		}
	}
}
namespace DravoTec.WinForms.Internal
{
	public delegate void CommandEventHandler(object sender, CommandsEventArgs e);
}
