/*
 * NONE is 0 and the other members are numbered 1 to 8 by position, so reordering them renumbers
 * them.
 */
namespace Elsalix.PowerView.V3.Common.Commands.Batch
{
    public enum TransferErrorType
    {
        NONE = 0,
        CANT_GET_FILEHANDLE,
        MAX_CRC_EXCEEDED,
        BYTE_TRANSFER_OVERFLOW,
        TIMEOUT,
        DIRECTORY_EMPTY,
        TRANSIENT_ACTIVE,
        SD_CARD_PROBLEM,
        SD_CARD_RESET
    }
}
