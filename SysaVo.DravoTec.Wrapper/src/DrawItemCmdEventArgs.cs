/*
 * Internal, read-only shape of a draw-item command's arguments: bounds, font, graphics, index,
 * param, state and sub-index. It stores no data and takes nothing in its constructor; each getter
 * raises NotImplementedException, so any read of these properties throws at run time.
 */
using System;
namespace SysaVo.DravoTec.Wrapper
{
	/// <summary>
	/// Summary description for DrawItemCmdEventArgs.
	/// </summary>
	internal class DrawItemCmdEventArgs
	{
		public DrawItemCmdEventArgs()
		{
		}

		#region PropertyImplementation
		public System.Drawing.Rectangle Bounds
		{
			get
			{
				throw new NotImplementedException("Property Bounds in DrawItemCmdEventArgs not implemented");
			}
		}
		
		public System.Drawing.Font Font
		{
			get
			{
				throw new NotImplementedException("Property Font in DrawItemCmdEventArgs not implemented");
			}
		}
		
		public System.Drawing.Graphics Graphics
		{
			get
			{
				throw new NotImplementedException("Property Graphics in DrawItemCmdEventArgs not implemented");
			}
		}
		
		public int Index
		{
			get
			{
				throw new NotImplementedException("Property Index in DrawItemCmdEventArgs not implemented");
			}
		}
		
		public int Param
		{
			get
			{
				throw new NotImplementedException("Property Param in DrawItemCmdEventArgs not implemented");
			}
		}
		
		/// <summary>
		/// Typed with the wrapper DrawItemCmdState enumeration, not a DravoTec one, so no
		/// EnumConverter step is involved.
		/// </summary>
		public DrawItemCmdState State
		{
			get
			{
				throw new NotImplementedException("Property State in DrawItemCmdEventArgs not implemented");
			}
		}
		
		public int SubIndex
		{
			get
			{
				throw new NotImplementedException("Property SubIndex in DrawItemCmdEventArgs not implemented");
			}
		}
		#endregion
	}
}
