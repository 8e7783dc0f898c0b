/*
 * Converts only a range of records from a binary file to XML, at the path chosen by the target
 * strategy. The record bounds and the callback are fixed at construction and are handed to
 * NativeFacade.ConvertPerPartes on every call, and the method returns the target path.
 */
using Elsalix.PowerView.V3.Common.Native;
using System;

namespace Elsalix.PowerView.V3.Common.Converters
{
    public class BinaryToXmlConverterPartesCallback : IBinaryToXmlConverter
    {
        private readonly IBinaryToXmlConverterTargetPath _target;
        private readonly Func<float, int> _func;
        private readonly int _firstRecord;
        private readonly int _lastRecord;

        public BinaryToXmlConverterPartesCallback(IBinaryToXmlConverterTargetPath target, Func<float, int> func, int firstRecord, int lastRecord)
        {
            _target = target;
            _func = func;
            _firstRecord = firstRecord;
            _lastRecord = lastRecord;
        }

        public string ConvertAndReturnPath(string binaryPath)
        {
            var nativeFacade = new NativeFacade(binaryPath);
            var targetPath = _target.Get(binaryPath);
            // The int bounds are cast to uint unchecked, so a negative bound becomes a very large
            // value, e.g. -1 becomes 4294967295.
            nativeFacade.ConvertPerPartes(targetPath, (uint)_firstRecord, (uint)_lastRecord, _func);
            return targetPath;
        }
    }
}
