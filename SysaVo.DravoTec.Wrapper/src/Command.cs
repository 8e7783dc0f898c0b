/*
 * Wraps one library command and exposes its state, style, picture index and sub-command list.
 * Command IDs pass through Internal.Utils.ConvertCommandId when the ID is read and when
 * sub-command IDs are searched for or inserted. Sub-command removal works by position instead.
 */
using System;
using DravoTec.WinForms;


namespace SysaVo.DravoTec.Wrapper
{
    public class Command : SysaVo.DravoTec.Wrapper.Internal.WrapperObject<global::DravoTec.WinForms.Command>
    {
        public Command(global::DravoTec.WinForms.Command command)
            : base(command)
        {
        }

        public bool Checked
        {
            get
            {
                return m_object.Checked;
            }
            set
            {
                m_object.Checked = value ;
            }
        }

        public bool Enabled
        {
            get
            {
                return m_object.Enabled;
            }
            set
            {
                m_object.Enabled = value;
            }
        }

        /// <summary>
        /// The value returned is the converted form of the inner ID, not the raw one.
        /// </summary>
        public int ID
        {
            get
            {
                return Internal.Utils.ConvertCommandId(m_object.ID);
            }
        }

        /// <summary>
        /// Backed by the inner command's ImageIndex.
        /// </summary>
        public int Picture
        {
            get
            {
                return m_object.ImageIndex;
            }
            set
            {
                m_object.ImageIndex = value;
            }
        }

        public CommandStyle Style
        {
            get
            {
                return SysaVo.DravoTec.Wrapper.Internal.EnumConverter<CommandStyle, global::DravoTec.WinForms.CommandStyles>.ConvertToWrapper(m_object.Style);
            }
            set
            {
                m_object.Style = SysaVo.DravoTec.Wrapper.Internal.EnumConverter<CommandStyle, global::DravoTec.WinForms.CommandStyles>.ConvertFromWrapper(value);
            }
        }

        public Base.CommandList SubCommandID
        {
            get {
                return null;
            }
        }

        public string Text
        {
            get
            {
                return m_object.Text;
            }
            set
            {
                m_object.Text = value;
            }
        }

        /// <summary>
        /// Converts nID the same way ID does before searching, so the value passed should be one
        /// read from ID; the result is whatever IndexOf on the inner sub-command list returns.
        /// </summary>
        public int FindSubCommandID(int nID)
        {
            return m_object.SubCommands.IndexOf(Internal.Utils.ConvertCommandId(nID));
        }

        public void InsertSubCommands(int index, int commandId)
        {
            m_object.SubCommands.Insert(index, Internal.Utils.ConvertCommandId(commandId));
        }

        public void RemoveAllSubCommands()
        {
            m_object.SubCommands.Clear();
        }

        /// <summary>
        /// Takes a position in the sub-command list, not a command ID as FindSubCommandID and
        /// InsertSubCommands do.
        /// </summary>
        public void RemoveSubCommand(int index)
        {
            m_object.SubCommands.RemoveAt(index);
        }
    }
}
