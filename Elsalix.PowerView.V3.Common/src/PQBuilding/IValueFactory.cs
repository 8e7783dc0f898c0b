/*
 * Offers Map and a getter for filtered values; T is covariant and must be a class.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    public interface IValueFactory<out T> where T : class
	{
        void Map();
		IEnumerable<T> GetFilteredValues();
    }
}
