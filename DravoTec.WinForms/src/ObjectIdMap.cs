using System.Collections.Generic;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms {
	/// <summary>
	/// This is a specialized cache that maps ids to objects
	/// </summary>
	internal sealed class ObjectIdMap {
		Dictionary<long, object> m_objs;   //maps an id to an object

		//---------------------------------------------------------------
		public ObjectIdMap() {
			this.m_objs = new Dictionary<long, object>();
		}

		/// <summary>
		///Returns the object associated with a given key.
		/// Returns null if the object is not found.
		/// </summary>
		public object GetObject(long key) {
			object o;
			// A missing key leaves o null rather than throwing.
			m_objs.TryGetValue(key, out o);
			return o;
		}

		/// <summary>
		///This function maps an id with an object.
		/// </summary>
		public void SetObject(object obj, long id) {
			// Setting an existing id again replaces its object.
			m_objs[id] = obj;
		}
	}
}
