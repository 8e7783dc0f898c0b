/*
 * Declares writing data to an XML file, two ways of reading it back and a validation check. One
 * form is fixed to PQData and the other is generic over T.
 */
using System;

namespace Elsalix.PowerView.PQ
{
	#region IXmlSerializer

	public interface IPQSerializer
	{
		void XmlSerialize( string fileName, PQData pqData );

		PQData XmlDeserialize( string fileName );

		PQData XmlDeserializeUnsafe( string fileName );

		bool XmlValidated( string fileName, Type type );
	}

	#endregion

	#region IXmlSerializer< T >

	public interface IPQSerializer< T >
	{
		void XmlSerialize( string fileName, T data );

		T XmlDeserialize( string fileName );

		T XmlDeserializeUnsafe( string fileName );

		bool XmlValidated( string fileName, Type type );
	}

	#endregion
}
