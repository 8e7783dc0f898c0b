/*
 * Wraps a library command collection and gives position-based access to each command's ID and to
 * clearing sub-command lists; every member reads or changes the inner collection held in m_object.
 */
using DravoTec.WinForms;
using SysaVo.DravoTec.Wrapper.Internal;

namespace SysaVo.DravoTec.Wrapper.Base
{
    public class CommandList : SysaVo.DravoTec.Wrapper.Internal.WrapperObject<CommandCollection>
    {
        public CommandList(CommandCollection collection) : base(collection) { }

        public int this[int nID]
        {
            get
            {
                return m_object[nID].ID;
            }
        }

        /// <summary>
        /// Visits every command in the collection and empties its sub-command list, leaving the
        /// commands themselves in place.
        /// </summary>
        public void RemoveAllSubCommands()
        {
            foreach (global::DravoTec.WinForms.Command comm in m_object)
            {
                comm.SubCommands.Clear();
            }
        }

        public void RemoveSubCommand(int nIndex)
        {
            m_object[nIndex].SubCommands.Clear();
        }
    }
}
