/*
 * Holds three serializable TDF calculation parameters, Q, E and a calculation type, with defaults
 * set in the constructor; Equals, GetUniqueDeepCopy and IsDeepCopyOf all work field by field over
 * these same three values.
 */
using Elsalix.PQ.Calculator;
using System;

namespace Elsalix.PowerView.PQ
{
	[Serializable]
	public class TdfCalculationSettings : IUniqueDeepCopy, ITypeInfo
	{
		public double Q { get; set; }

		public double E { get; set; }

		public TdfCalculation TdfType { get; set; }

		/// <summary>
		/// A new instance starts with no TDF type, Q of 1.7 and E of 0.1.
		/// </summary>
		public TdfCalculationSettings() : base()
		{
			TdfType = TdfCalculation.None;
			Q = 1.7;
			E = 0.1;
		}

		public override bool Equals(object obj)
		{
			// The operator is not overloaded, so this is a same-instance shortcut.
			if (this == obj)
				return true;
			// For null or a different runtime type, Object.Equals returns false because the same
			// instance was already handled.
			if (obj == null)
				return base.Equals(obj);
			if (obj.GetType() != GetType())
				return base.Equals(obj);

			TdfCalculationSettings s = obj as TdfCalculationSettings;
			if (s == null)
				return base.Equals(obj);

			// Doubles are compared exactly, so values that differ only by rounding count as
			// unequal.
			if (E != s.E)
				return false;
			if (Q != s.Q)
				return false;
			if (TdfType != s.TdfType)
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public object GetUniqueDeepCopy()
		{
			return new TdfCalculationSettings()
			{
				E = this.E,
				Q = this.Q,
				TdfType = this.TdfType,
			};
		}

		public bool IsDeepCopyOf(object obj)
		{
			// The runtime type must match exactly, so an instance of a derived type is never
			// treated as a deep copy.
			if (obj != null && obj.GetType() == GetType())
			{
				TdfCalculationSettings s = obj as TdfCalculationSettings;
				if (s != null)
				{
					if (this.Q != s.Q)
						return false;
					if (this.E != s.E)
						return false;
					if (this.TdfType != s.TdfType)
						return false;
					return true;
				}
			}
			return false;
		}

		public PQType PQType { get { return PQType.TdfCalculationSettings; } }
	}
}
