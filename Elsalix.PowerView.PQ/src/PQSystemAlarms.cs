namespace Elsalix.PowerView.PQ
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.ObjectModel;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public class PQSystemAlarm : IUniqueDeepCopy
    {
        public int Id { get; set; }

        public string Type { get; set; }

        public DateTime TimeStamp { get; set; }

        public string Description { get; set; }

        public string Message { get; set; }

        public override int GetHashCode()
        {
            var hashCode = Id;
            hashCode = ( hashCode * 397 ) ^ ( Type != null ? Type.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( TimeStamp.GetHashCode() );
            hashCode = ( hashCode * 397 ) ^ ( Description != null ? Description.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( Message != null ? Message.GetHashCode() : 0 );

            return hashCode;
        }

        public override bool Equals( object other )
        {
            var item = other as PQSystemAlarm;
            if ( item == null )
                return false;

            if ( Id.Equals( item.Id ) && string.Equals( Type, item.Type ) && TimeStamp.Equals( item.TimeStamp ) && string.Equals( Description, item.Description ) && string.Equals( Message, item.Message ) )
                return true;

            return false;
        }

        public PQSystemAlarm GetUniqueDeepCopy()
        {
            return new PQSystemAlarm
            {
                Id = this.Id,
                Type = this.Type,
                TimeStamp = this.TimeStamp,
                Description = this.Description,
                Message = this.Message
            };
        }

        public bool IsDeepCopyOf( PQSystemAlarm obj )
        {
            if ( obj == null || obj.GetType() != this.GetType() )
                return false;

            var other = obj as PQSystemAlarm;

            if ( other == null )
                return false;

            // Compare scalar values
            if ( this.Id != other.Id ) return false;
            if ( this.Type != other.Type ) return false;
            if ( this.TimeStamp != other.TimeStamp ) return false;
            if ( this.Description != other.Description ) return false;
            if ( this.Message != other.Message ) return false;


            return true;
        }

        object IUniqueDeepCopy.GetUniqueDeepCopy()
        {
            return this.GetUniqueDeepCopy();
        }

        bool IUniqueDeepCopy.IsDeepCopyOf( object other )
        {
            return this.IsDeepCopyOf( other as PQSystemAlarm );
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public class PQSystemAlarms : IUniqueDeepCopy
    {
        public PQSystemAlarms()
        {
            this.SystemEvents = new Collection<PQSystemAlarm>();
        }

        public StartingConditions StartingConditions{ get; set; }
        public Collection<PQSystemAlarm> SystemEvents{ get; set; }

        public PQSystemAlarms GetUniqueDeepCopy()
        {
            var newItem = new PQSystemAlarms
            {
                StartingConditions = StartingConditions?.GetUniqueDeepCopy(),
            };

            var collection = new Collection<PQSystemAlarm>();
            foreach (var item in this.SystemEvents)
                collection.Add( item.GetUniqueDeepCopy() );
            newItem.SystemEvents = collection;

            return newItem;
        }

        public bool IsDeepCopyOf( PQSystemAlarms obj )
        {
            if ( obj == null || obj.GetType() != this.GetType() )
                return false;

            var other = obj as PQSystemAlarms;

            if ( other == null)
                return false;

            if ( other.StartingConditions == null || this.StartingConditions == null )
            {
                if ( other.StartingConditions != this.StartingConditions )
                    return false;
            }
            else if ( !other.StartingConditions.IsDeepCopyOf( this.StartingConditions ) )
                return false;

            if ( other.SystemEvents.Count != SystemEvents.Count )
                return false;

            for ( int i = 0; i < SystemEvents.Count; ++i )
            {
                if ( !other.SystemEvents[ i ].IsDeepCopyOf( this.SystemEvents[ i ] ) )
                    return false;
            }

            return true;
        }

        object IUniqueDeepCopy.GetUniqueDeepCopy()
        {
            return this.GetUniqueDeepCopy();
        }

        bool IUniqueDeepCopy.IsDeepCopyOf( object other )
        {
            return this.IsDeepCopyOf( other as PQSystemAlarms );
        }
    }
}
