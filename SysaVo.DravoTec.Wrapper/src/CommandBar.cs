/*
 * Wraps a library command collection as a command bar: commands are added and looked up by ID,
 * images are appended or replaced, and Font and Dispose forward to the collection.
 */
using System;
using DravoTec.WinForms;
using System.Drawing;
using SysaVo.DravoTec.Wrapper.Internal;

namespace SysaVo.DravoTec.Wrapper
{
    public class CommandBar : WrapperObject<CommandCollection>
    {
        public CommandBar(CommandCollection collection) : base(collection) { }

        public CommandPaintStyle CommandPaintStyle
        {
            get
            {
                return CommandPaintStyle.Faded;
            }
            set
            {
            }
        }

        public Font Font
        {
            get
            {
                return m_object.Font;
            }
            set
            {
                m_object.Font = value;
            }
        }

        /// <summary>
        /// Converts nID with ConvertCommandId before the lookup and returns a new Command wrapper
        /// over the entry found, on every read.
        /// </summary>
        public Command this[int nID]
        {
            get
            {
                return new Command( m_object[Internal.Utils.ConvertCommandId(nID)]);
            }
        }

        /// <summary>
        /// Refuses IDs from 29440 to 29951 inclusive, the range the exception text calls
        /// CommandID.First to CommandID.Last; for example, 29500 throws, while 100 creates, adds
        /// and wraps a new command.
        /// </summary>
        public Command AddCommand(int nID)
        {
            if (  nID >= 29440 && nID <= 29951 )
            {
                throw new InvalidOperationException("nId should not be between CommandID.First and CommandID.Last");
            }
            global::DravoTec.WinForms.Command command = new global::DravoTec.WinForms.Command(nID);
            m_object.Add(command);
            return new SysaVo.DravoTec.Wrapper.Command(command);
        }

        public int AddPicture(Image img)
        {
            return m_object.AppendImage(img);
        }

        public void ChangePicture(int n, Image img)
        {
            m_object.ReplaceImage(n, img);
        }

        public void Dispose()
        {
            m_object.Dispose();
        }
    }
}
