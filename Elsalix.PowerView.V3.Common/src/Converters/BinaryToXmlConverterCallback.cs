/*
 * Runs the binary-to-XML conversion at the target strategy's path with a float-to-int callback
 * passed through to NativeFacade.Convert.
 */
using Elsalix.PowerView.V3.Common.Native;
using System;

namespace Elsalix.PowerView.V3.Common.Converters
{
    /// <summary>
    /// Converts Binary to Xml. Returns target path
    /// </summary>
    public class BinaryToXmlConverterCallback : IBinaryToXmlConverter
    {
        private readonly IBinaryToXmlConverterTargetPath _target;
        /// <summary>
        /// Passed unchanged to NativeFacade.Convert; what its float argument and int result mean is
        /// decided by that call.
        /// </summary>
        private readonly Func<float, int> _func;

        public BinaryToXmlConverterCallback(IBinaryToXmlConverterTargetPath target, Func<float, int> func)
        {
            _target = target;
            _func = func;
        }

        public string ConvertAndReturnPath(string binaryPath)
        {
            var nativeFacade = new NativeFacade(binaryPath);
            var targetPath = _target.Get(binaryPath);

            nativeFacade.Convert(targetPath, _func);

            return targetPath;
        }
    }
}
