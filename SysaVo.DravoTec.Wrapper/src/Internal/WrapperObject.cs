/*
 * Base for wrappers around one non-null library object, which is exposed as DravoTec7Object and
 * through an explicit cast.
 */
using System;
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper.Internal
{
	#region WrapperObject

	[Wrapper("Base Wrapper")]
	public abstract class WrapperObject<T>: IWrapperObject<T>
	{
		public static explicit operator T(WrapperObject<T> wrapper)
		{
			return wrapper.m_object;
		}
	
		protected WrapperObject(T _object)
		{
			if(_object == null)
			{
				throw new ArgumentNullException("_object",
					"A null reference has been provided to the wrapper object.");
			}

			m_object = _object;
		}

		protected T m_object;

		#region System implementations
		/// <summary>
		/// Two wrappers are equal when they hold the very same library object by reference, even if
		/// they are separate wrapper instances; hashing and ToString forward to that object.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(obj == null)
			{
				return false;
			}
			else
			{
				if(obj is WrapperObject<T>)
				{
					WrapperObject<T> wrapper = (WrapperObject<T>) obj;
					return ((object) m_object == (object) wrapper.m_object);
				}
			}

			return false;
		}

		public override int GetHashCode()
		{
			return m_object.GetHashCode();
		}

		public override string ToString()
		{
			return m_object.ToString();
		}
		#endregion

		#region Equality operators
		public static bool operator ==(
			WrapperObject<T> lhs,
			WrapperObject<T> rhs)
		{
			// Two null sides are equal, and a null left side against a non-null right side is
			// unequal; otherwise Equals decides, and it returns false when the right side is null.
			if((object) lhs == null && (object) rhs == null)
			{
				return true;
			}
			else if((object) lhs == null)
			{
				return false;
			}
			else
			{
				return lhs.Equals(rhs);
			}
		}

		public static bool operator !=(
			WrapperObject<T> lhs,
			WrapperObject<T> rhs)
		{
			return !(lhs == rhs);
		}
		#endregion

		#region IWrapperObject implementation
		
		public T DravoTec7Object
		{
			get { return m_object; }
		}

		#endregion
	}

	#endregion
}
