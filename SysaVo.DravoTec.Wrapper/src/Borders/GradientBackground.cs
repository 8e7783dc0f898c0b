/*
 * Adapts the library's gradient background adornment to the wrapper's types. The constructors
 * either wrap an existing inner gradient or create a new one, optionally with a gradient type that
 * EnumConverter maps from the wrapper enum. Angle and the two colors forward straight to the inner
 * object, and Type converts the enum in both directions. The color, factor and position lists are
 * exposed through nested collection classes that pass each call on to the inner lists.
 */
using System;
using System.Collections.Generic;
using DravoTec.WinForms.Adornments;
using System.Drawing;

namespace SysaVo.DravoTec.Wrapper.Borders
{
    public class GradientBackground
        : SysaVo.DravoTec.Wrapper.Internal.BaseBackAdornment<global::DravoTec.WinForms.Adornments.GradientBackground >

    {
		/// <summary>
		/// Wraps an inner gradient that already exists instead of creating one.
		/// </summary>
		public GradientBackground(global::DravoTec.WinForms.Adornments.GradientBackground background) : base(background)
		{
		}

        public GradientBackground()
            : base(new global::DravoTec.WinForms.Adornments.GradientBackground())
        {
        }

        /// <summary>
        /// The wrapper enum value is mapped to the library enum before the inner gradient is built,
        /// so the type is fixed at construction.
        /// </summary>
        public GradientBackground(GradientType type)
            : base(new global::DravoTec.WinForms.Adornments.GradientBackground(
                 SysaVo.DravoTec.Wrapper.Internal.EnumConverter<GradientType, global::DravoTec.WinForms.Adornments.GradientType>.ConvertFromWrapper(type)))
        {
        }

        public float Angle
        {
            get
            {
                return m_object.Angle;
            }
            set
            {
                m_object.Angle = value;
            }
        }

        /// <summary>
        /// Each get creates a new ColorCollection around the inner Colors list; that wrapper holds
        /// no state of its own, so edits through any instance go to that list.
        /// </summary>
        public ColorCollection Color
        {
            get
            {
                return new ColorCollection(m_object.Colors);
            }
        }

        public Color ColorFrom
        {
            get
            {
                return m_object.ColorFrom; 
            }
            set
            {
                m_object.ColorFrom = value; 
            }
        }

        public Color ColorTo
        {
            get
            {
                return m_object.ColorTo;
            }
            set
            {
                m_object.ColorTo = value;
            }
        }

        /// <summary>
        /// Like Color, each get returns a fresh wrapper over the inner Factor list; Position below
        /// works the same way over its own list.
        /// </summary>
        public FloatCollection Factor
        {
            get
            {
                return new FloatCollection(m_object.Factor);
            }
        }

        public FloatCollection Position
        {
            get
            {
                return new FloatCollection(m_object.Position);
            }
        }

        /// <summary>
        /// Reads and writes convert between the wrapper GradientType and the library enum through
        /// EnumConverter, so callers never handle the library type.
        /// </summary>
        public GradientType Type
        {
            get
            {
                return SysaVo.DravoTec.Wrapper.Internal.EnumConverter<GradientType, global::DravoTec.WinForms.Adornments.GradientType>.ConvertToWrapper(m_object.Type);
            }
            set
            {
                m_object.Type = SysaVo.DravoTec.Wrapper.Internal.EnumConverter<GradientType, global::DravoTec.WinForms.Adornments.GradientType>.ConvertFromWrapper(value);
            }
        }

        /// <summary>
        /// Forwards count, indexing, adding, clearing and copying to the library color collection
        /// given at construction; it stores only that reference, not the colors.
        /// </summary>
        public class ColorCollection
        {
            private global::DravoTec.WinForms.Adornments.GradientBackground.ColorCollection m_collection;

            public ColorCollection(global::DravoTec.WinForms.Adornments.GradientBackground.ColorCollection collection)
            {
                m_collection = collection;
            }

            public int Count
            {
                get
                {
                    return m_collection.Count;
                }
            }

            public Color this[int n]
            {
                get
                {
                    return m_collection[n];
                }
                set
                {
                    m_collection[n] = value ;
                }
            }

            public void Add(Color color)
            {
                m_collection.Add(color);
            }

            public void Clear()
            {
                m_collection.Clear();
            }

            /// <summary>
            /// No bounds check is done here; array and index go unchanged to the inner collection's
            /// CopyTo.
            /// </summary>
            public void CopyTo(Color[] array, int index)
            {
                m_collection.CopyTo(array, index);
            }
        }

        /// <summary>
        /// Forwards the same way as ColorCollection, but over the float list behind Factor or
        /// Position.
        /// </summary>
        public class FloatCollection
        {
            private global::DravoTec.WinForms.Adornments.GradientBackground.FloatCollection m_collection;

            public FloatCollection(global::DravoTec.WinForms.Adornments.GradientBackground.FloatCollection collection)
            {
                m_collection = collection;
            }

            public int Count
            {
                get
                {
                    return m_collection.Count;
                }
            }

            public float this[int n]
            {
                get
                {
                    return m_collection[n];
                }
                set
                {
                    m_collection[n] = value;
                }
            }

            public void Add(float f)
            {
                m_collection.Add(f);
            }

            public void Clear()
            {
                m_collection.Clear();
            }

            public void CopyTo(float[] array, int index)
            {
                m_collection.CopyTo(array, index);
            }
        }
    }
}
