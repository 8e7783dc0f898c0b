/*
 * Reads a temporary file of 32-bit floats in blocks of a fixed record count, applies each
 * measurement's transformation to every value, and yields each block as Base64 strings. All calls
 * share one stream position, so successive Get calls read successive blocks, and the stream
 * rewinds once the end is reached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    public class TmpDataFeeder : IBinaryDataFeeder, IDisposable
    {
        private readonly FileStream _tmpFileToRead;
        private readonly BinaryReader _binaryReader;
        private readonly int _numberOfRecords;
        private bool _disposed;

        public TmpDataFeeder(string path, int numberOfRecords)
        {
            _numberOfRecords = numberOfRecords;
            _tmpFileToRead = File.Open(path, FileMode.Open, FileAccess.Read);
            _binaryReader = new BinaryReader(_tmpFileToRead);
        }

        public IEnumerable<string> Get(IMeasurementMapContainer measurement)
        {
            // Runs only when enumeration begins, because Get is an iterator.
            float[] binaryData = GetMeasurementDataAsBinary(measurement);

            foreach (string value in binaryData.ConvertToBase64Array())
            {
                yield return value;
            }
            
            // The rewind happens only after the caller has enumerated every yielded value.
            if (_tmpFileToRead.Position == _tmpFileToRead.Length)
            {
                _tmpFileToRead.Position = 0;
            }
        }

        private float[] GetMeasurementDataAsBinary(IMeasurementMapContainer measurement)
        {
            float[] data = new float[_numberOfRecords];
            for (int i = 0; i < _numberOfRecords; i++)
            {
                // Throws EndOfStreamException if fewer than four bytes remain.
                float value = _binaryReader.ReadSingle();
                data[i] = measurement.Transformation(value);
            }

            return data;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls a no-op.
            if(_disposed)
            {
                return;
            }
            if (disposing)
            {
                _tmpFileToRead?.Dispose();
                _binaryReader.Dispose();
            }

            _disposed = true;
        }
    }
}
