/*
 * Models a priced tariff attached to a recurring time period, with computed views of its start,
 * stop, duration and recurrence text, test and empty factory instances, and value equality.
 * StartTime, StopTime, Duration and Recurrence all read through Period, so Period must be non-null
 * before any of them is used. The properties marked XmlIgnore are left out of XML serialization,
 * but Equals and GetHashCode still compare and hash them.
 */
using System;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Energy.Resources;
using Elsalix.PowerView.Presentation;
using System.Xml.Serialization;
using System.Text;

namespace Elsalix.PowerView.Reporting.Energy
{
    [Serializable]
    public class Tariff : IEquatable<Tariff>
    {
        public string Country { get; set; }
        public string Distributer { get; set; }
        public string Name { get; set; }       
        public PeriodInfo Period { get; set; }
        public decimal Value { get; set; }
        /// <summary>
        /// These runtime figures are not written to XML, yet they take part in Equals and
        /// GetHashCode, so two tariffs read from the same XML can differ once these are set.
        /// </summary>
        [XmlIgnore]
        public decimal CurrentValue { get; set; }
        [XmlIgnore]
        public double CurrrentEnergy { get; set; }
        public UnitInfo UnitInfo { get; set; }

        [XmlIgnore]
        public string Recurrence
        {
            get { return GetRecurrenceString(); }
        }
        /// <summary>
        /// The pattern type's ToString result is used as a composite format string, and only
        /// weekday and no-recurrence patterns have a start value placed into it.
        /// </summary>
        private String GetRecurrenceString()
        {
            int iId = Period.RecurrencePatternElementType.Key;

            if ((iId == RecurrencePatternElementType.EveryMonday.Key) || 
                (iId == RecurrencePatternElementType.EveryTuesday.Key) ||
                (iId == RecurrencePatternElementType.EveryWednesday.Key) ||
                (iId == RecurrencePatternElementType.EveryThursday.Key) ||
                (iId == RecurrencePatternElementType.EveryFriday.Key) ||
                (iId == RecurrencePatternElementType.EverySaturday.Key) ||
                (iId == RecurrencePatternElementType.EverySunday.Key))
             {
                // Weekday patterns receive the full StartTime DateTime as argument {0}, so the
                // format string controls which parts of it are shown.
                return String.Format(Period.RecurrencePatternElementType.ToString(), StartTime);
            }
            else if (iId == RecurrencePatternElementType.NoRecurrence.Key)
            {
                // A one-off period shows only the start date, as a short date string in the
                // current culture.
                return String.Format(Period.RecurrencePatternElementType.ToString(), StartTime.ToShortDateString());
            }

            // Every other pattern type returns its text unformatted.
            return Period.RecurrencePatternElementType.ToString();
        }
        
        [XmlIgnore]
        public DateTime StartTime
        {
            get
            {
                return Period.StartBaseDateTime;
            }
        }
        
        [XmlIgnore]
        public DateTime StopTime
        {
            get
            {
                return Period.StopBaseDateTime;
            }
        }
        
        [XmlIgnore]
        public TimeSpan Duration
        {
            get
            {
                TimeSpan ts = StopTime - StartTime;
                // When the tick count is not a multiple of 100, exactly one tick is added. For
                // example, a 199-tick span gives 200, but a 150-tick span gives 151, not 200.
                if (ts.Ticks % 100 != 0)
                {
                    return (ts + TimeSpan.FromTicks(1));
                }

                return ts;
            }
        }

        public TariffPriority Priority { get; set; }
        [XmlAttribute("ID")]
        public string Id { get; set; }
        public string ProfileName { get; set; } = string.Empty;

        /// <summary>
        /// The default period has the Base pattern, runs from 1 January 2000 to DateTime.MaxValue,
        /// and Id stays null.
        /// </summary>
        public Tariff()
        {
            //  default
            Period = new PeriodInfo(RecurrencePatternElementType.Base, new DateTime(2000, 1, 1), DateTime.MaxValue);
        }

        public Tariff(string name, PeriodInfo period, decimal value, UnitInfo unitInfo, TariffPriority priority, string profileName)
        {
            Name = name;
            Period = period;
            Value = value;
            UnitInfo = unitInfo;
            Priority = priority;
            ProfileName = profileName;
            
            // Each construction gets a new GUID, and Equals compares Id, so two tariffs built from
            // identical arguments never compare equal.
            Id = Guid.NewGuid().ToString();
        }

        public override string ToString()
        {
            return String.Format("Name:{0}, Period:{1}, Value:{2}, Unit:{3},", Name, Period, Value, UnitInfo)
                + String.Format(" Prioritry:{0}, Id:{1}", Priority, Id);
        }

        /// <summary>
        /// Both factories build a Dummy-pattern period starting at DateTime.MinValue and call the
        /// full constructor, so each call returns a new instance with a fresh Id.
        /// </summary>
        public static Tariff GetTestTariff()
        {
            return new Tariff(EnergyResources.TestTariff, 
                              new PeriodInfo(RecurrencePatternElementType.Dummy, DateTime.MinValue, DateTime.MinValue.AddTicks(863999999999)), 
                              0.1m, 
                              new UnitInfo(Unit.Pieces, UnitPrefix.Kilo), 
                              TariffPriority.Base, 
                              "");
        }

        public static Tariff GetEmptyTariff()
        {
            return new Tariff(Localization.GetString("NotAvailable"),
                              new PeriodInfo(RecurrencePatternElementType.Dummy, DateTime.MinValue, DateTime.MinValue.AddTicks(863999999999)),
                              0.0m,
                              new UnitInfo(),
                              TariffPriority.Dummy,
                              "");
        }

        #region Equatable

        public bool Equals(Tariff other)
        {
            if (other == null)
            { 
                return false;
            }
            
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            
            // Every stored and runtime field is compared, with Period and UnitInfo going through
            // the static object.Equals so a null on either side is handled.
            return Country == other.Country 
                && Distributer == other.Distributer 
                && ProfileName == other.ProfileName
                && Name == other.Name 
                && Equals(Period, other.Period) 
                && Value == other.Value 
                && CurrentValue == other.CurrentValue 
                && CurrrentEnergy.Equals(other.CurrrentEnergy) 
                && Equals(UnitInfo, other.UnitInfo) 
                && Priority == other.Priority 
                && Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            
            // An exact runtime type match is required, so an instance of a derived type never
            // equals a base Tariff here.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((Tariff) obj);
        }

        public override int GetHashCode()
        {
            // Each field hash is folded in by multiplying the running value by 397 and applying
            // XOR, with nulls counted as 0. Unchecked arithmetic lets overflow wrap instead of
            // throwing. The same fields as Equals are used, so equal tariffs give equal hashes.
            unchecked
            {
                var hashCode = (Country != null ? Country.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Distributer != null ? Distributer.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (ProfileName != null ? ProfileName.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Period != null ? Period.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ Value.GetHashCode();
                hashCode = (hashCode*397) ^ CurrentValue.GetHashCode();
                hashCode = (hashCode*397) ^ CurrrentEnergy.GetHashCode();
                hashCode = (hashCode*397) ^ (UnitInfo != null ? UnitInfo.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (int)Priority;
                hashCode = (hashCode*397) ^ (Id != null ? Id.GetHashCode() : 0);
                return hashCode;
            }
        }

        #endregion
    }
}
