/*
 * Reports transfer progress as bytes transferred against the total file size, both as long values.
 */
namespace Elsalix.PowerView.V3.Common.Commands
{
    public interface ITransferCommand
    {
        long GetBytesTransferred();
        long GetByteFileSize();
    }
}
