using System;
using System.Xml.Serialization;

namespace Elsalix.PowerView.PQ
{
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/PQData.xsd")]
    public class NativeClampConstants : IUniqueDeepCopy, ITypeInfo
    {
        #region Fields

        private double rangeField;
        private UInt64 intKField;
        private UInt64 outKField;
        private UInt64 outRangeIField;
        private UInt64 clampEquivalentField;
        private UInt64 secondaryField;
        private UInt64 clampCodeField;

        #endregion

        #region Properties

        [XmlAttribute]
        public UInt64 ClampCode
        {
            get
            {
                return this.clampCodeField;
            }
            set
            {
                this.clampCodeField = value;
            }
        }

        #endregion

        #region Constructors

        public NativeClampConstants()
        {
        }

        public NativeClampConstants(
            double range, UInt64 intK, UInt64 outK,
            UInt64 outRangeI, UInt64 clampEquivalent,
            UInt64 secondary)
            : this()
        {
            this.rangeField = range;
            this.intKField = intK;
            this.outKField = outK;
            this.outRangeIField = outRangeI;
            this.clampEquivalentField = clampEquivalent;
            this.secondaryField = secondary;
        }

        #endregion

        #region Flag methods

        public bool ContainsFlags(UInt16 flags)
        {
            return (this.clampCodeField & flags) == flags;
        }

        #endregion

        #region IUniqueDeepCopy Members

        [XmlAttribute]
        public double Range
        {
            get { return this.rangeField; }
            set { this.rangeField = value; }
        }

        [XmlAttribute]
        public UInt64 IntK
        {
            get { return this.intKField; }
            set { this.intKField = value; }
        }

        [XmlAttribute]
        public UInt64 OutK
        {
            get { return this.outKField; }
            set { this.outKField = value; }
        }

        [XmlAttribute]
        public UInt64 OutRangeI
        {
            get { return this.outRangeIField; }
            set { this.outRangeIField = value; }
        }

        [XmlAttribute]
        public UInt64 ClampEquivalent
        {
            get { return this.clampEquivalentField; }
            set { this.clampEquivalentField = value; }
        }

        [XmlAttribute]
        public UInt64 Secondary
        {
            get { return this.secondaryField; }
            set { this.secondaryField = value; }
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj != null && obj.GetType().Equals(this.GetType()) == true)
            {
                NativeClampConstants nativeConstants = obj as NativeClampConstants;

                if (nativeConstants != null)
                {
                    if (ClampCode != nativeConstants.ClampCode)
                    {
                        return false;
                    }

                    if (Range != nativeConstants.Range)
                    {
                        return false;
                    }

                    if (IntK != nativeConstants.IntK)
                    {
                        return false;
                    }

                    if (OutK != nativeConstants.OutK)
                    {
                        return false;
                    }

                    if (OutRangeI != nativeConstants.OutRangeI)
                    {
                        return false;
                    }

                    if (ClampEquivalent != nativeConstants.ClampEquivalent)
                    {
                        return false;
                    }

                    if (Secondary != nativeConstants.Secondary)
                    {
                        return false;
                    }

                    return true;
                }
            }

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public NativeClampConstants GetUniqueDeepCopy()
        {
            return new NativeClampConstants()
            {
                ClampCode = this.ClampCode,
                Range = this.Range,
                IntK = this.IntK,
                OutK = this.OutK,
                OutRangeI = this.OutRangeI,
                ClampEquivalent = this.ClampEquivalent,
                Secondary = this.Secondary
            };
        }

        public bool IsDeepCopyOf(NativeClampConstants obj)
        {
            if (obj != null && obj.GetType().Equals(this.GetType()) == true)
            {
                NativeClampConstants nativeConstants = (NativeClampConstants)obj;

                if (nativeConstants != null)
                {
                    if (ClampCode != nativeConstants.ClampCode)
                    {
                        return false;
                    }

                    if (Range != nativeConstants.Range)
                    {
                        return false;
                    }

                    if (IntK != nativeConstants.IntK)
                    {
                        return false;
                    }

                    if (OutK != nativeConstants.OutK)
                    {
                        return false;
                    }

                    if (OutRangeI != nativeConstants.OutRangeI)
                    {
                        return false;
                    }

                    if (ClampEquivalent != nativeConstants.ClampEquivalent)
                    {
                        return false;
                    }

                    if (Secondary != nativeConstants.Secondary)
                    {
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }

        #region IUniqueDeepCopy Members

        object IUniqueDeepCopy.GetUniqueDeepCopy()
        {
            return this.GetUniqueDeepCopy();
        }

        bool IUniqueDeepCopy.IsDeepCopyOf(object other)
        {
            return this.IsDeepCopyOf(other as NativeClampConstants);
        }

        #endregion

        #endregion

        #region ITypeInfo Members

        [XmlIgnore]
        public PQType PQType
        {
            get { return PQType.NativeClampConstants; }
        }

        #endregion
    }
}
