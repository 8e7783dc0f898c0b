/*
 * Wraps a library condition: the active flag, the data element it applies to, the From and To
 * bounds with their open flags, the inverse flag and Evaluate all forward to the inner condition.
 */
using System;
using DravoTec.WinForms;
using DravoTec.WinForms.Internal;

namespace SysaVo.DravoTec.Wrapper
{
    public class Condition : SysaVo.DravoTec.Wrapper.Internal.WrapperObject<global::DravoTec.WinForms.Condition>
    {
        public Condition(global::DravoTec.WinForms.Condition condition) : base(condition) { }

        public bool Active
        {
            get
            {
                return m_object.Active;
            }
            set
            {
                m_object.Active = value;
            }
        }

        /// <summary>
        /// EnumConverter maps between Base.DataElement and the library's Internal.DataElement on
        /// every read and write.
        /// </summary>
        public Base.DataElement DataElement
        {
            get
            {
                return SysaVo.DravoTec.Wrapper.Internal.EnumConverter<Base.DataElement, global::DravoTec.WinForms.Internal.DataElement>.ConvertToWrapper(m_object.DataElement);
            }
            set
            {
                m_object.DataElement = SysaVo.DravoTec.Wrapper.Internal.EnumConverter<Base.DataElement, global::DravoTec.WinForms.Internal.DataElement>.ConvertFromWrapper(value);
            }
        }

        /// <summary>
        /// From and To are stored as given; this wrapper does not check that From is below To.
        /// </summary>
        public double From
        {
            get
            {
                return m_object.From;
            }
            set
            {
                m_object.From = value;
            }
        }

        public bool FromOpen
        {
            get
            {
                return m_object.FromOpen;
            }
            set
            {
                m_object.FromOpen = value;
            }
        }

        public Boolean Inverse
        {
            get
            {
                return m_object.Inverse;
            }
            set
            {
                m_object.Inverse = value;
            }
        }

        public double To
        {
            get
            {
                return m_object.To;
            }
            set
            {
                m_object.To = value ;
            }
        }

        public bool ToOpen
        {
            get
            {
                return m_object.ToOpen;
            }
            set
            {
                m_object.ToOpen = value;
            }
        }

        /// <summary>
        /// The result comes entirely from the inner condition's Evaluate; this wrapper checks no
        /// bounds itself.
        /// </summary>
        public Boolean Evaluate(Double value)
        {
            return m_object.Evaluate(value);
        }
    }
}
