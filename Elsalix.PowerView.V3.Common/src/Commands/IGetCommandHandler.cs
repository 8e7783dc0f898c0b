/*
 * Takes data blocks, with the last block passed in a separate call, and reports a local file path.
 */
namespace Elsalix.PowerView.V3.Common.Commands
{
    public interface IGetCommandHandler
    {
        void HandleBlock(byte[] data);
        void HandleLastBlock(byte[] data);
        string GetLocalFilePath();
    }
}
