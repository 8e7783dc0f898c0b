using System;

namespace SysaVo.DravoTec.Wrapper
{
	/// <summary>
	/// Exposes only the wrapped event data through DravoTec7Object; no converted properties are
	/// added.
	/// </summary>
	public sealed class ChangedByUserEventArgs : System.EventArgs, Internal.IWrapperObject<global::DravoTec.WinForms.ChangedByUserEventArgs>
	{
		public ChangedByUserEventArgs(global::DravoTec.WinForms.ChangedByUserEventArgs args)
		{
			m_args = args;
		}

		public global::DravoTec.WinForms.ChangedByUserEventArgs DravoTec7Object
		{
			get { return m_args; }
		}

		#region Private members
		private global::DravoTec.WinForms.ChangedByUserEventArgs m_args;
		#endregion
	}
}
