/*
 * Writes PQData to XML and reads it back using a serializer from XmlSerializerCache.
 * XmlDeserialize first validates the file against the PQData schema and returns null when
 * validation fails; XmlDeserializeUnsafe skips that step. The schema is loaded into a static
 * XmlSchemaSet from the first candidate folder that contains PQdata.xsd, and that set is reused by
 * all instances. Validation reports its result through the ValidationSuccess field, which both the
 * event handler and the read loop can clear.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Elsalix.PowerView.Common;
using Microsoft.Win32;

namespace Elsalix.PowerView.PQ
{
	public class PQSerializer : IPQSerializer, IPQSerializer< PQData >
	{
		/// <summary>
		/// Set to true before each validation run; cleared by ValidationError or by any exception
		/// while reading.
		/// </summary>
		private bool ValidationSuccess;

		/// <summary>
		/// Candidate folders searched in this order for the schema file; the first folder that
		/// holds it wins.
		/// </summary>
		private readonly string[] pqDataSchemaPossiblePaths = new[]
		{
			@"V:\PowerView\software\trunk\Elsalix.PowerView.PQ",
			UserFolders.GetCommonAppDataPath() + @"XmlSchema\v1.0"
		};

		private const string pqDataSchemaFileName = "PQdata.xsd";
		private const string xmlSchemaUri = "http://tempuri.org/PQData.xsd";

		/// <summary>
		/// Static, so every PQSerializer shares it; it is loaded only while it is null or empty.
		/// </summary>
		private static XmlSchemaSet schemaSet;

		#region Implementation of IXmlSerializer

		public void XmlSerialize( string fileName, PQData pqData )
		{
			var dataTypeSerializer = XmlSerializerCache.GetInstance( typeof( PQData ) );

			// StreamWriter creates or overwrites the file, and the using block closes it even if
			// serialization throws.
			using ( TextWriter tw = new StreamWriter( fileName ) )
			{
				dataTypeSerializer.Serialize( tw, pqData );
			}
		}

		public PQData XmlDeserialize( string fileName )
		{
			Log.WriteLine( this, "Trying to validate Xml file " + fileName );

			// Validation reads the whole file, so a valid file is read twice: once here and once
			// by XmlDeserializeUnsafe.
			if ( XmlValidated( fileName, typeof( PQData ) ) )
			{
				Log.WriteLine( this, "Xml file Validated ok" );

				return XmlDeserializeUnsafe( fileName );
			}
			
			Log.WriteLine( "Xml validation error" );

			// Null signals failed validation; a missing schema throws FileNotFoundException from
			// LoadShemaSet instead.
			return null;
		}

		public PQData XmlDeserializeUnsafe( string fileName )
		{
			PQData newData = null;

			var dataTypeSerializer = XmlSerializerCache.GetInstance( typeof( PQData ) );

			using ( TextReader tr = new StreamReader( fileName ) )
			{
				// XmlSerializer throws InvalidOperationException for content it cannot map, and
				// that exception reaches the caller.
				newData = (PQData) dataTypeSerializer.Deserialize( tr );

			}

			return newData;
		}

		public bool XmlValidated( string fileName, Type type )
		{
			// Ensures the static schema set exists before the reader settings reference it.
			LoadShemaSet();

			var settings = new XmlReaderSettings
			{
				ValidationType = ValidationType.Schema,
				Schemas        = schemaSet
			};

			// The handler is attached for this run only and detached after the reader is disposed.
			settings.ValidationEventHandler += ValidationError;
			ValidationSuccess = true;

			// A file that cannot be opened throws here, outside the try, so the caller sees that
			// exception.
			using ( var r = XmlReader.Create( fileName, settings ) )
			{
				try
				{
					// Reading to the end drives validation. The handler rethrows every warning and
					// error, and the catch turns that, or any XML or IO failure while reading,
					// into false.
					while ( r.Read() )
					{
					}
				}
				catch
				{
					ValidationSuccess = false;
				}
			}

			settings.ValidationEventHandler -= ValidationError;

			return ValidationSuccess;
		}

		private void LoadShemaSet()
		{
			// Loads only when no schema is held yet, so a failed search is retried on the next
			// call.
			if ( ( schemaSet == null ) || ( schemaSet.Count == 0 ) )
			{
				schemaSet = new XmlSchemaSet();

				foreach ( var path in pqDataSchemaPossiblePaths )
				{
					string validationSchemaPath;
					// Joins folder and file name with a backslash unless the folder already ends
					// in one or is empty.
					if ( path.EndsWith( "\\" ) || ( path == "" ) )
					{
						validationSchemaPath = path + pqDataSchemaFileName;
					}
					else
					{
						validationSchemaPath = path + @"\" + pqDataSchemaFileName;
					}

					Log.WriteLine( this, validationSchemaPath );

					if ( File.Exists( validationSchemaPath ) )
					{
						Log.WriteLine( this, "Found Xml schema at " + validationSchemaPath );
						// Registers the file under xmlSchemaUri and stops at the first candidate
						// that exists.
						schemaSet.Add( xmlSchemaUri, validationSchemaPath );

						break;
					}
				}
				if ( schemaSet.Count == 0 )
				{
					// The empty set stays in place after this throw, so the next call searches
					// again.
					throw new FileNotFoundException( "Could not find XML schema definition" );
				}
			}
		}

		/// <summary>
		/// Warnings are logged; errors are logged and also clear ValidationSuccess. Both are then
		/// rethrown, which ends the read loop in XmlValidated and makes it return false.
		/// </summary>
		private void ValidationError( object sender, ValidationEventArgs e )
		{
			if ( e.Severity == XmlSeverityType.Warning )
			{
				Log.WriteLine( "XML Validation Warning: " + e.Message );
			}
			else if ( e.Severity == XmlSeverityType.Error )
			{
				Log.WriteLine( "XML Validation Fatal Error: " + e.Message );
				Log.WriteLine( "Exception: " + e.Exception.Message + "\n" + e.Exception.InnerException );

				ValidationSuccess = false;
			}

			throw e.Exception;
		}

		#endregion
	}
}
