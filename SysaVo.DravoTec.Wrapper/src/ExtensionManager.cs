using System;
using SysaVo.DravoTec.Wrapper.Internal;
using FX = DravoTec.WinForms;

namespace SysaVo.DravoTec.Wrapper
{
	/// <summary>
	/// Summary description for ExtensionManager.
	/// </summary>
	public sealed class ExtensionManager : WrapperObject<FX.ExtensionCollection>
	{
		/// <summary>
		/// Every member forwards straight to the wrapped DravoTec extension collection.
		/// </summary>
		public ExtensionManager(FX.ExtensionCollection extensionCollection):base(extensionCollection)
		{
		}

		
		#region PropertyImplementation
		public int Count
		{
			get
			{
				return m_object.Count;
			}
		}
		#endregion

		#region MethodImplementation
		public void Add(object obj)
		{
			this.m_object.Add(obj);
		}
		
		public void Clear()
		{
			this.m_object.Clear();
		}
		
		/// <summary>
		/// Returns whatever the DravoTec collection finds for the type, unwrapped.
		/// </summary>
		public object Find(System.Type type)
		{
			return this.m_object.Find(type);
		}
		
		public void Remove(object obj)
		{
			this.m_object.Remove(obj);
		}
		#endregion

	}
}
