/*
 * Specializes SerializerAsync for PQData, using a new PQSerializer when no serializer is given.
 */
namespace Elsalix.PowerView.PQ
{
	public class PQSerializerAsync : SerializerAsync< PQData >
	{
		#region Constructors (2) 

		public PQSerializerAsync( IPQSerializer< PQData > serializer ) : base( serializer )
		{
		}

		public PQSerializerAsync() :
			this( new PQSerializer() )
		{
		}

		#endregion Constructors 
	}
}
