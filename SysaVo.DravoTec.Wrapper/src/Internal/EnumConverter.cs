using System;
using System.ComponentModel;
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper.Internal
{
    /// <summary>
    /// Maps values between an old-style wrapper enum and a new control enum by reflecting over the
    /// wrapper enum's fields and their attributes; both type arguments are expected to be enums.
    /// </summary>
    public class EnumConverter<TWrappedEnum, TNewEnum>
        where TWrappedEnum : IConvertible
        where TNewEnum : IConvertible
    {
        public static TWrappedEnum ConvertToWrapper(TNewEnum fromValue)
        {
            return ConvertToWrapper(fromValue, null);
        }

        /// <summary>
        /// Throws InvalidEnumArgumentException before any mapping when the incoming value is not
        /// valid for its enum type; chart is passed through to custom implementations.
        /// </summary>
        public static TWrappedEnum ConvertToWrapper(TNewEnum fromValue, ChartCore chart)
        {
            if (!Utils.IsValidEnum(fromValue))
                throw new InvalidEnumArgumentException("The value (" + fromValue.ToInt32(null) + ") for " + typeof(TNewEnum).Name + " is not valid");

            // The mapped integer is turned back into the wrapper enum with Enum.ToObject, so a
            // result of 0 becomes the zero member or a bare zero value.
            return (TWrappedEnum)Enum.ToObject(typeof(TWrappedEnum), (ConvertEnum(fromValue.ToInt32(null), false, chart)));
        }

        public static TNewEnum ConvertFromWrapper(TWrappedEnum fromValue)
        {
            return ConvertFromWrapper(fromValue, null);
        }

        /// <summary>
        /// Same rule as ConvertToWrapper in the other direction; with a custom implementation the
        /// chart gets written, so chart should not be null there.
        /// </summary>
        public static TNewEnum ConvertFromWrapper(TWrappedEnum fromValue, ChartCore chart)
        {
            if (!Utils.IsValidEnum(fromValue))
                throw new InvalidEnumArgumentException("The value (" + fromValue.ToInt32(null) + ") for " + typeof(TWrappedEnum).Name + " is not valid");

            return (TNewEnum)Enum.ToObject(typeof(TNewEnum), (ConvertEnum(fromValue.ToInt32(null), true, chart)));
        }

        /// <summary>
        /// fromWrapper true means fromValue is a wrapper value and the result is a new-enum value;
        /// false is the reverse.
        /// </summary>
        private static int ConvertEnum(int fromValue, bool fromWrapper, ChartCore chart)
        {
            EnumImplementation impl = null;
            FlagsAttribute flags = null;

            // Do we have a custum implementation?
            foreach (object attrib in typeof(TWrappedEnum).GetCustomAttributes(false))
            {
                // The last EnumRoot attribute naming a type wins; a fresh implementation instance
                // is created on every conversion.
                if (attrib is EnumRootAttribute && ((EnumRootAttribute)attrib).GetImplementationType() != null)
                {
                    impl = (EnumImplementation)Activator.CreateInstance(((EnumRootAttribute)attrib).GetImplementationType());
                }
                else if (attrib is FlagsAttribute)
                {
                    flags = (FlagsAttribute)attrib;
                }
            }
            #region strategy
            // Find the returning value. There are several ways:
            // Version A: The Attribute has a new value. In this case we compare the
            // new values instead of the old ones. E.g.:

            // TDesNewEnum is the enum we want to convert from
            // TeDesEnum is the enum we want to convert to
            // eDesValue is a specific value of TDesNewEnum
            // tReturn is the result after conversion
            // The fields always have the same names, and the
            // returning value is also allways called 'tReturn'

            // [Flags] Public Enum TDesNewEnum
            //  (lines omitted)
            //  <EnumValue(TDesEnum.eRootOld3)> _
            //  SomeStrangeValue = 16384 '// $0000 4000
            // End Enum

            // <EnumRoot([flags]:=TDesNewEnum.[flags])> _
            // Public Enum TDesEnum
            //  (lines omitted)
            //  eRootOld3 = 2 '// $0000 0002
            // End Enum

            // In the case above the value SomeStrangeValue has a new value.
            // Without this feature we had to check three new enumerations,
            // now we need only to check one new enum.

            // Call:
            // tReturn = ConvertTo(TdesNewEnum.SomeStrangeValue)
            // For each eDesValue As TDesNewEnum
            //  If HasFlag(eDesValue, TDesNewEnum.SomeStrangeValue) Then
            //    If IsNewValue(eDesValue) And Not IsHiddenValue(eDesValue) Then
            //      If TDesEnumContainsNewValue Then
            //          tReturn += GetRelatedNewValue(eDesValue)
            //      Else
            //          tReturn += GetRelatedOldValue(eDesValue)
            //      End If
            //    End If
            //  End If
            // Next
            // return tReturn
            #endregion
            int tReturn = 0;
            // Flags enums accumulate every matching field with OR; plain enums stop at the first
            // equal field and return 0 if none matches.
            foreach (System.Reflection.FieldInfo val in typeof(TWrappedEnum).GetFields())
            {
                // value__ is the hidden backing field every enum type has, not a member.
                if (val.Name == "value__")
                    continue;

                // All and Default on flags enums are combinations, so matching them would OR in
                // bits already covered by single flags.
                if (flags != null && (val.Name == "All" || val.Name == "Default"))
                    continue;

                if (val.GetCustomAttributes(typeof(EnumNoImplementation), true).Length > 0)
                    continue;

                // Assumes the wrapper enum's underlying type is int; the unboxing cast throws for
                // any other width.
                int eDesValue = (int)val.GetValue(null);

                // Has the value no custom attribute?
                if (val.GetCustomAttributes(false).Length == 0)
                {
                    // A zero-valued flag field always passes this test and adds nothing to the
                    // result.
                    if (flags != null && ((eDesValue & fromValue) == eDesValue))
                    {
                        tReturn |= eDesValue;    // Flag found
                    }
                    else if (flags == null && (eDesValue == fromValue))
                    {
                        tReturn = eDesValue;  // Value found
                        break;
                    }
                    continue;
                }

                // Only the first attribute of a field is inspected; an EnumValue attribute placed
                // after another attribute is ignored.
                object attribValue = val.GetCustomAttributes(false)[0];
                if (attribValue is EnumValueAttribute)
                {
                    EnumValueAttribute attrib = (EnumValueAttribute)attribValue;

                    if (attrib.IsNewValue)
                    {
                        // The enum to convert contains a source like ValueNumber instead of ValueString
                        if (!fromWrapper)
                        {
                            // Example: a wrapper flag of 2 with NewValue 16384 is set in the
                            // result when bit 16384 is on in the incoming value.
                            if (flags != null && ((attrib.NewValue & fromValue) == attrib.NewValue))
                            {
                                tReturn |= eDesValue;    // Flag found
                            }
                            else if (flags == null && (attrib.NewValue == fromValue))
                            {
                                tReturn = eDesValue;  // Value found
                                break;
                            }
                        }
                        else
                        {
                            // Going back, the wrapper bit is tested and the related NewValue is
                            // emitted instead.
                            if (flags != null && ((eDesValue & fromValue) == eDesValue))
                            {
                                tReturn |= attrib.NewValue;  // Flag found
                            }
                            else if (flags == null && (eDesValue == fromValue))
                            {
                                tReturn = attrib.NewValue;   // Value found
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (flags != null && ((eDesValue & fromValue) == eDesValue))
                        {
                            tReturn |= eDesValue;    // Flag found
                        }
                        else if (flags == null && (eDesValue == fromValue))
                        {
                            tReturn = eDesValue;  // Value found
                            break;
                        }
                    }

                    continue;
                }

                // The enum has an implementation file
                if (fromWrapper == true)
                {
                    // On the way to the new control each such flag is pushed onto the chart as a
                    // side effect and never enters the returned value.
                    bool isFlagOn = ((fromValue & eDesValue) == eDesValue);
                    impl.SetValue(eDesValue, chart, isFlagOn);
                }
                else
                {
                    // On the way back the chart state decides whether the flag is reported.
                    if (impl.GetValue(eDesValue, chart))
                        tReturn |= eDesValue;
                }
            }
            return tReturn;
        }
    }
}
