/*
 * Declares an internal class whose only member is an empty constructor.
 */
namespace SysaVo.DravoTec.Wrapper
{
    class CommandsEventArgs
    {
        public CommandsEventArgs()
        {
        }
    }
}
