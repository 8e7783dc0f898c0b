using System;
using System.Xml.Serialization;

namespace Elsalix.PowerView.PQ
{
    /// <summary>
    /// Fields are public and written as XML attributes, so renaming one changes the serialized
    /// attribute name and breaks reading of data saved earlier.
    /// </summary>
    public class PQRecordNativeEventData : IUniqueDeepCopy, ITypeInfo
    {
        #region [==========  Elsalix.PowerView.PQ.PQRecordNativeEventData  ==========]

        #region Public Properties

        [XmlAttribute]
        public EventType EventType;     // Type of the event

        [XmlAttribute]
        public UInt16 cookie;			// cookie
        [XmlAttribute]
        public UInt16 rec_no;			// event record number
        [XmlAttribute]
        public DateTime StartTime;		// event start timestamp
        [XmlAttribute]
        public DateTime EndTime;		// event end timestamp
        [XmlAttribute]
        public UInt16 type;			    // type
        [XmlAttribute]
        public UInt16 val;				// value
        [XmlAttribute]
        public UInt16 no;				// number
        [XmlAttribute]
        public UInt16 threshold;		// threshold
        [XmlAttribute]
        public UInt16 VEgroup;			// V*t or I*t groups
        [XmlAttribute]
        public UInt16 vt;				// Vt/It value
        [XmlAttribute]
        public PhaseType PhaseType;     // Phase type
        [XmlAttribute]
        public byte PhaseNo;			// Phase number 
        #region [PROPERTY]  IsEventTypePhase
        /// <summary>
        /// Returns 'true' if received event is type of PQ report event,
        /// 'false' otherwise.
        /// </summary>
        [XmlIgnore]
        public bool IsEventTypePhase
        {
            // Only sag, swell and interruption count; every other event kind, including any kind
            // added to EventType later, returns false through the default branch.
            get
            {
                switch (this.EventType)
                {
                    case EventType.Dip:
                    case EventType.Swell:
                    case EventType.Interruption:
                        return true;
                    default:
                        return false;
                }
            }
        }
        #endregion

        #endregion


        #region [METHOD]  Equals
        /// <summary>
        /// Determines whether the specified PQRecordNativeEventData is equal to this instance.
        /// </summary>
        /// <param name="obj">The PQRecordNativeEventData to compare with the current instance.</param>
        /// <returns>true if the specified Object is equal to the current instance; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            if (obj == null)
                return false;
            // Compares the exact runtime type, so an instance of a derived type is never equal to
            // a base instance even when every shared field matches.
            if (!obj.GetType().Equals(this.GetType()))
                return false;

            PQRecordNativeEventData data = obj as PQRecordNativeEventData;
            if (data != null)
            {
            
				#region Field comparison.
                // The fields compared here and in IsDeepCopyOf must stay the same set as the
                // fields copied in GetUniqueDeepCopy; a field added to the class but left out of
                // one of the three makes copies compare unequal or compare equal while differing.
                if (this.EventType != data.EventType)
                    return false;
                if (this.cookie != data.cookie)
                    return false;
                if (this.rec_no != data.rec_no)
                    return false;
                // DateTime equality compares ticks only, so two timestamps of the same instant
                // marked with different DateTimeKind values still compare equal.
                if (this.StartTime != data.StartTime)
                    return false;
                if (this.EndTime != data.EndTime)
                    return false;
                if (this.type != data.type)
                    return false;
                if (this.val != data.val)
                    return false;
                if (this.no != data.no)
                    return false;
                if (this.threshold != data.threshold)
                    return false;
                if (this.VEgroup != data.VEgroup)
                    return false;
                if (this.vt != data.vt)
                    return false;
                if (this.PhaseType != data.PhaseType)
                    return false;
                if (this.PhaseNo != data.PhaseNo)
                    return false;
                #endregion
                return true;
            }
            else
            {
                // Reached only if the cast fails after the exact type check, which the check above
                // rules out for non-null objects of this type.
                return base.Equals(obj);
            }
        }
        #endregion

        #region [METHOD]  GetHashCode
        /// <summary>
        /// Equality compares every field while the hash is the object's identity hash, so two
        /// instances that compare equal usually hash differently; a hash set or dictionary key will
        /// treat them as distinct.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion

        #region IDeepCopy members

        /// <summary>
        /// Returns a new instance which:
        /// has copy semantics based on .NET reference type object equality implementation, and
        /// is a unique deep copy of the current instance.
        /// </summary>
        /// <returns> new instance which is a unique deep copy of the current instance.
        /// </returns>
        public PQRecordNativeEventData GetUniqueDeepCopy()
        {
            // Every field is a value type, so member-wise assignment already yields an independent
            // copy with no shared references.
            return new PQRecordNativeEventData() 
			{
                EventType = this.EventType, 
                cookie = this.cookie, 
                rec_no= this.rec_no, 
                StartTime = this.StartTime, 
                EndTime = this.EndTime, 
                type = this.type, val = this.val, 
                no = this.no, 
                threshold = this.threshold, 
                VEgroup = this.VEgroup, 
                vt = this.vt,
                PhaseType = this.PhaseType, 
                PhaseNo = this.PhaseNo
			};
        }


        ///<summary>
        ///Returns whether this instance is a deep copy of the other argument instance.
        ///</summary>
        public bool IsDeepCopyOf(PQRecordNativeEventData obj)
        {
            // A null argument, or one whose runtime type differs from this instance, gives false
            // rather than throwing.
            if (obj != null && obj.GetType().Equals(this.GetType()))
			{
                PQRecordNativeEventData data = obj as PQRecordNativeEventData;

                if (data != null)
                {
					#region Field comparison.
                    if (this.EventType != data.EventType)
                        return false;
                    if (this.cookie != data.cookie)
                        return false;
                    if (this.rec_no != data.rec_no)
                        return false;
                    if (this.StartTime != data.StartTime)
                        return false;
                    if (this.EndTime != data.EndTime)
                        return false;
                    if (this.type != data.type)
                        return false;
                    if (this.val != data.val)
                        return false;
                    if (this.no != data.no)
                        return false;
                    if (this.threshold != data.threshold)
                        return false;
                    if (this.VEgroup != data.VEgroup)
                        return false;
                    if (this.vt != data.vt)
                        return false;
                    if (this.PhaseType != data.PhaseType)
                        return false;
                    if (this.PhaseNo != data.PhaseNo)
                        return false;
                    #endregion
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region IDeepCopy overrides

        Object IUniqueDeepCopy.GetUniqueDeepCopy()
        {
            return GetUniqueDeepCopy();
        }

        ///<summary>
        ///Returns whether this instance is a deep copy of the other argument instance.
        ///</summary>
        bool IUniqueDeepCopy.IsDeepCopyOf(Object other)
        {
            // The "as" cast turns an argument of any other type into null, which IsDeepCopyOf
            // reports as false.
            return this.IsDeepCopyOf(other as PQRecordNativeEventData);
        }

        #endregion

        #region [ITypeInfo]
        /// <summary>
        /// Excluded from XML because it is computed and has no setter to restore it on load.
        /// </summary>
        [XmlIgnore]
        public PQType PQType => PQType.PQRecordNativeEventData;
        #endregion

       
        #endregion
    }
}
