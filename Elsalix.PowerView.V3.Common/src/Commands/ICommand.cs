/*
 * Command contract: supplies the bytes to send, consumes received bytes, reports completion and
 * fires finish or timeout callbacks.
 */
namespace Elsalix.PowerView.V3.Common.Commands
{
    public interface ICommand
    {
        byte[] GetCommand();
        bool IsFinished();
        void HandleReceivedBytes(byte[] data);
        string GetCommandString();
        void TriggerFinishCallbacks();
        void TriggerTimeoutCallback();
        int GetErrorArgument();
    }
}
