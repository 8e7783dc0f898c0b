using System.Collections;

namespace SysaVo.DravoTec.Wrapper
{
	/// <summary>
	/// The base interface for all Display Collections.
	/// </summary>
	public interface DisplayBaseCollection:ICollection
	{
		/// <summary>
		/// Empties the collection of all members.
		/// </summary>
		void Clear();

		/// <summary>
		/// Returns the position of object in the collection.
		/// </summary>
		/// <param name="obj">The Object to search for in the collection.</param>
		/// <returns>The zero-based index of the position of the 
		/// first occurrence of object in the collection, 
		/// if found; otherwise, -1.</returns>
		int IndexOf(object obj);

		/// <summary>
		/// Removes an item based on its position in the collection.
		/// </summary>
		/// <param name="index">The zero-based index of the item to be removed.</param>
		void RemoveAt(int index);
	}
}
