/*
 * A batch of commands that exposes only a Start method.
 */
namespace Elsalix.PowerView.V3.Common.Commands
{
    public interface ICommandBatch
    {
        void Start();
    }
}
