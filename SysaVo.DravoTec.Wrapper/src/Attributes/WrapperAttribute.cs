/*
 * Class-only attribute holding a free-text description set once in the constructor, as BaseGallery
 * uses with "Gallery Wrapper".
 */
using System;

namespace SysaVo.DravoTec.Wrapper.Attributes
{
	[AttributeUsage(AttributeTargets.Class)]
	public class WrapperAttribute : Attribute
	{
		#region Variables
		private string m_description;
		#endregion

		public WrapperAttribute(string description)
		{
			m_description = description;
		}

		#region PropertyImplementation
		public string Description
		{
			get
			{
				return m_description;
			}
		}
		#endregion
	}
}
