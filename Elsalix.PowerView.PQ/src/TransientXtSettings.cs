/*
 * Holds eight double settings, a level and an envelope for each of U, I, Un and In, all starting
 * at zero because no constructor sets them. Equals and IsDeepCopyOf compare all eight exactly. The
 * public typed GetUniqueDeepCopy and IsDeepCopyOf do the work, and the explicit IUniqueDeepCopy
 * members forward to them, so untyped callers get the same results.
 */
using System;
using System.Xml.Serialization;

namespace Elsalix.PowerView.PQ
{
	[Serializable]
	public class TransientXtSettings : IUniqueDeepCopy, ITypeInfo
	{
		public double LevelU { get; set; }

		public double EnvU { get; set; }

		public double LevelI { get; set; }

		public double EnvI { get; set; }

		public double LevelUn { get; set; }

		public double EnvUn { get; set; }

		public double LevelIn { get; set; }

		public double EnvIn { get; set; }

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;

			if (obj != null && obj.GetType().Equals(GetType()))
			{
				var s = obj as TransientXtSettings;
				if (s != null)
				{
					if (LevelI != s.LevelI)
						return false;
					if (LevelIn != s.LevelIn)
						return false;
					if (LevelU != s.LevelU)
						return false;
					if (LevelUn != s.LevelUn)
						return false;
					if (EnvI != s.EnvI)
						return false;
					if (EnvIn != s.EnvIn)
						return false;
					if (EnvU != s.EnvU)
						return false;
					if (EnvUn != s.EnvUn)
						return false;
					return true;
				}
			}
			// This is reached only for null or a different runtime type, where Object.Equals
			// returns false since the same instance was handled at the top.
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Copies every field into a fresh instance, so IsDeepCopyOf called on the result returns
		/// true.
		/// </summary>
		public TransientXtSettings GetUniqueDeepCopy()
		{
			return new TransientXtSettings()
			{
				LevelI = this.LevelI,
				LevelIn = this.LevelIn,
				EnvI = this.EnvI,
				EnvIn = this.EnvIn,
				LevelU = this.LevelU,
				LevelUn = this.LevelUn,
				EnvU = this.EnvU,
				EnvUn = this.EnvUn,
			};
		}

		public bool IsDeepCopyOf(TransientXtSettings obj)
		{
			// The exact runtime type check rejects an instance of a derived type even when all
			// fields match.
			if (obj != null && obj.GetType().Equals(GetType()))
			{
				var s = obj as TransientXtSettings;
				if (s != null)
				{
					if (LevelI != s.LevelI)
						return false;
					if (LevelIn != s.LevelIn)
						return false;
					if (LevelU != s.LevelU)
						return false;
					if (LevelUn != s.LevelUn)
						return false;
					if (EnvI != s.EnvI)
						return false;
					if (EnvIn != s.EnvIn)
						return false;
					if (EnvU != s.EnvU)
						return false;
					if (EnvUn != s.EnvUn)
						return false;
					return true;
				}
			}
			return false;
		}

		object IUniqueDeepCopy.GetUniqueDeepCopy()
		{
			return GetUniqueDeepCopy();
		}

		bool IUniqueDeepCopy.IsDeepCopyOf(object other)
		{
			// An argument that is not a TransientXtSettings becomes null through the as cast, so
			// the result is false rather than an exception.
			return IsDeepCopyOf(other as TransientXtSettings);
		}

		/// <summary>
		/// The property returns a constant type tag and is left out of XML serialization.
		/// </summary>
		[XmlIgnore]
		public PQType PQType { get { return PQType.TransientXtSettings; } }
	}
}
