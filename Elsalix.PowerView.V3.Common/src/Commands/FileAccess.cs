/*
 * Defines exactly two access modes, read and write, each holding the one-letter text used as its
 * command; the private constructor allows no other instances.
 */
namespace Elsalix.PowerView.V3.Common.Commands
{
    public sealed class FileAccess
    {
        public readonly string Command;

        private FileAccess(string command)
        {
            Command = command;
        }

        public static readonly FileAccess Read = new FileAccess("R");
        public static readonly FileAccess Write = new FileAccess("W");
    }
}
