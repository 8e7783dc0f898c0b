/*
 * Internal event-argument type in which every property getter and setter throws
 * NotImplementedException naming the property. An instance can be created and passed around, but
 * reading or writing Font, Graphics, Index, ItemHeight, ItemWidth or SubIndex fails at run time.
 */
using System;

namespace SysaVo.DravoTec.Wrapper
{
    class MeasureItemCmdEventArgs
    {
        /// <summary>
        /// Holds no state and does not derive from EventArgs.
        /// </summary>
        public MeasureItemCmdEventArgs() {}

        public System.Drawing.Font Font
        {
            get 
            {
                throw new NotImplementedException("Property Font in MeasureItemCmdEventArgs not implemented");
            }
        }

        public System.Drawing.Graphics Graphics
        {
            get 
            {
                throw new NotImplementedException("Property Graphics in MeasureItemCmdEventArgs not implemented");
            }
        }

        public int Index
        {
            get 
            {
                throw new NotImplementedException("Property Index in MeasureItemCmdEventArgs not implemented");
            }
        }

        /// <summary>
        /// ItemHeight and ItemWidth also have setters, and assigning either one throws the same
        /// way.
        /// </summary>
        public int ItemHeight
        {
            get 
            {
                throw new NotImplementedException("Property ItemHeight in MeasureItemCmdEventArgs not implemented");
            }
            set 
            {
                throw new NotImplementedException("Property ItemHeight in MeasureItemCmdEventArgs not implemented");    
            }
        }

        public int ItemWidth
        {
            get 
            {
                throw new NotImplementedException("Property ItemWidth in MeasureItemCmdEventArgs not implemented");
            }
            set 
            {
                throw new NotImplementedException("Property ItemWidth in MeasureItemCmdEventArgs not implemented");
            }
        }

        public int SubIndex
        {
            get 
            {
                throw new NotImplementedException("Property SubIndex in MeasureItemCmdEventArgs not implemented");
            }
        }
    }
}
