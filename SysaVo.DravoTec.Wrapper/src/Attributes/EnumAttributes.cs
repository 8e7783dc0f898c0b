/*
 * Attributes that annotate enumerations and their fields with a replacement name, a replacement
 * numeric value, an implementation type, or markers for new or missing implementations. Each reads
 * back only what its constructor stored, and EnumAttribute supplies the shared NewName and
 * IsRenamed to every subclass.
 */
using System;

namespace SysaVo.DravoTec.Wrapper.Attributes
{
	/// <summary>
	/// Carries no AttributeUsage, so it takes the language default and may be applied to any
	/// target.
	/// </summary>
	public class EnumAttribute : Attribute
	{
		#region Variables
		private string m_newName = string.Empty;
		#endregion

		public EnumAttribute()
		{
		}

		public EnumAttribute(string newName)
		{
			m_newName = newName;
		}

		#region PropertyImplementation
		public bool IsRenamed
		{
			get
			{
				// False only while the name still equals string.Empty, which the parameterless
				// constructor keeps; a null newName counts as renamed.
				return m_newName != string.Empty;
			}
		}

		public string NewName
		{
			get
			{
				return m_newName;
			}
		}
		#endregion
	}

	[AttributeUsage(AttributeTargets.Enum)]
	public class EnumRootAttribute : EnumAttribute
	{
		#region Variables
		private Type m_implementation;
		#endregion

		public EnumRootAttribute()
		{
		}

		public EnumRootAttribute(string newName):base(newName)
		{
		}

		public EnumRootAttribute(string newName, Type implementation):this(newName)
		{
			m_implementation = implementation;
		}

		#region MethodImplementation
		/// <summary>
		/// Null unless the three-argument constructor supplied a type.
		/// </summary>
		public Type GetImplementationType()
		{
			return m_implementation;
		}
		#endregion
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class EnumNewImplementation : EnumAttribute
	{
		public EnumNewImplementation()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class EnumNoImplementation : EnumAttribute
	{
		public EnumNoImplementation()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class EnumValueAttribute : EnumAttribute
	{
		#region Variables
		private int m_newValue;
		/// <summary>
		/// Set only by the two integer constructors, so the NewValue of 0 left by the name-only
		/// constructor can be told apart from an explicit 0.
		/// </summary>
		private bool m_isNewValue;
		#endregion

		public EnumValueAttribute(string newName, int newValue):base(newName)
		{
			m_newValue = newValue;
			m_isNewValue = true;
		}

		public EnumValueAttribute(int newValue)
		{
			m_newValue = newValue;
			m_isNewValue = true;
		}

		public EnumValueAttribute(string newName):base(newName)
		{
		}

		#region PropertyImplementation
		public bool IsNewValue
		{
			get
			{
				return m_isNewValue;
			}
		}

		public int NewValue
		{
			get
			{
				return m_newValue;
			}
		}
		#endregion
	}
}
