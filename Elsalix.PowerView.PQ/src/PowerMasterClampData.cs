namespace Elsalix.PowerView.PQ
{
    using Elsalix.PowerView.Analyzer;
    using Elsalix.PowerView.Common;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.42")]
    [DesignerCategory("code")]
    public class PowerMasterClampData : IUniqueDeepCopy
    {
        private int typeIndField;
        private string nameField;
        private int typeField;
        private float rangeField;
        private float currentRangeField;
        private int parallelFeedersField;
        private int wiresNumField;
        private int trafoField;
        private int trafoPrimIField;
        private int trafoSecIField;
        private float amperPerVoltField;

        public int TypeInd
        {
            get => this.typeIndField;
            set => this.typeIndField = value;
        }

        public string Name
        {
            get => this.nameField;
            set => this.nameField = value;
        }

        public int Type
        {
            get => this.typeField;
            set => this.typeField = value;
        }

        [XmlIgnore]
        public Clamps Clamps => Clamps.GetBaseByKey(Name);

        public float Range
        {
            get => this.rangeField;
            set => this.rangeField = value;
        }

        public float CurrentRange
        {
            get => this.currentRangeField;
            set => this.currentRangeField = value;
        }

        public int ParallelFeeders
        {
            get => this.parallelFeedersField;
            set => this.parallelFeedersField = value;
        }

        public int WiresNum
        {
            get => this.wiresNumField;
            set => this.wiresNumField = value;
        }

        public int Trafo
        {
            get => this.trafoField;
            set => this.trafoField = value;
        }

        public int TrafoPrimI
        {
            get => this.trafoPrimIField;
            set => this.trafoPrimIField = value;
        }

        public int TrafoSecI
        {
            get => this.trafoSecIField;
            set => this.trafoSecIField = value;
        }

        public float AmperPerVolt
        {
            get => this.amperPerVoltField;
            set => this.amperPerVoltField = value;
        }

        public ClampAutoRangeType ClampAutoRangeType { get; set; } 

        public ClampDirection ClampDirection { get; set; } 

        public PowerMasterClampData()
        {
        }

        public bool IsDeepCopyOf(object obj)
        {
            if (obj != null && obj.GetType() == this.GetType())
            {
                PowerMasterClampData that = (PowerMasterClampData)obj;

                if (this.TypeInd != that.TypeInd) return false;
                if (this.Name != that.Name) return false;
                if (this.Type != that.Type) return false;
                if (this.Range != that.Range) return false;
                if (this.CurrentRange != that.CurrentRange) return false;
                if (this.ParallelFeeders != that.ParallelFeeders) return false;
                if (this.WiresNum != that.WiresNum) return false;
                if (this.Trafo != that.Trafo) return false;
                if (this.TrafoPrimI != that.TrafoPrimI) return false;
                if (this.TrafoSecI != that.TrafoSecI) return false;
                if (this.AmperPerVolt != that.AmperPerVolt) return false;
                if (this.ClampAutoRangeType != that.ClampAutoRangeType) return false;
                if (this.ClampDirection != that.ClampDirection) return false;
                return true;
            }

            return false;
        }

        public PowerMasterClampData GetUniqueDeepCopy()
        {
            return new PowerMasterClampData()
            {
                Type = this.Type,
                AmperPerVolt = this.AmperPerVolt,
                CurrentRange = this.CurrentRange,
                Name = this.Name,
                ParallelFeeders = this.ParallelFeeders,
                Range = this.Range,
                Trafo = this.Trafo,
                TrafoPrimI = this.TrafoPrimI,
                TrafoSecI = this.TrafoSecI,
                TypeInd = this.TypeInd,
                WiresNum = this.WiresNum,
                ClampAutoRangeType = this.ClampAutoRangeType,
                ClampDirection = this.ClampDirection,
            };
        }

        public PowerMasterClampData(
            int typeInd,
            string name,
            int type,
            float range,
            float currentRange,
            int parallelFeeders,
            int wiresNum,
            int trafo,
            int trafoPrimI,
            int trafoSecI,
            float amperPerVolt,
            int autorange,
            ClampDirection direction)
        {
            TypeInd = typeInd;
            Name = name;
            Type = type;
            Range = range;
            CurrentRange = currentRange;
            ParallelFeeders = parallelFeeders;
            WiresNum = wiresNum;
            Trafo = trafo;
            TrafoPrimI = trafoPrimI;
            TrafoSecI = trafoSecI;
            AmperPerVolt = amperPerVolt;
            ClampAutoRangeType = (ClampAutoRangeType)autorange;
            ClampDirection = direction;

            Repair();
        }

        private void Repair()
        {
            if (this.Clamps == Clamps.A1783)
            {
                this.CurrentRange *= 10.0f;
            }
        }

        object IUniqueDeepCopy.GetUniqueDeepCopy()
        {
            return GetUniqueDeepCopy();
        }

    }
}
