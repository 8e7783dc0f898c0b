/*
 * Marks a property with an ExportAttributeType chosen at construction and exposed read-only
 * through Type; it may only be placed on properties.
 */
using System;

namespace SysaVo.DravoTec.Wrapper.Attributes
{
	[AttributeUsage(AttributeTargets.Property)]
	public class ExportAttribute : Attribute
	{
		#region Variables
		private ExportAttributeType m_type;
		#endregion

		public ExportAttribute(ExportAttributeType type)
		{
			m_type = type;
		}

		#region PropertyImplementation
		public ExportAttributeType Type
		{
			get
			{
				return m_type;
			}
		}
		#endregion
	}
}
