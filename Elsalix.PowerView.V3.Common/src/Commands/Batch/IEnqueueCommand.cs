/*
 * Single method that adds an ICommand to a command queue.
 */
namespace Elsalix.PowerView.V3.Common.Commands.Batch
{
    public interface IEnqueueCommand
    {
        void Enqueue(ICommand command);
    }
}
