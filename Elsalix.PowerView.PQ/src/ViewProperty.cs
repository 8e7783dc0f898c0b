/*
 * Abstract base for named properties whose name serializes as an XML attribute; subclasses supply
 * a copy rewired from one single record to another and a description node.
 */
using System.Xml.Serialization;

namespace Elsalix.PowerView.PQ
{
    public abstract class ViewProperty
    {
        public ViewProperty()
        {
        }

        public ViewProperty(string name)
        {
            Name = name;
        }

        [XmlAttribute]
        public string Name { get; set; }

        public ViewProperty GetCopyAndRewire(PQDataSingleRecord oldRec, PQDataSingleRecord newRec)
        {
            ViewProperty cp = GetCopyAndRewireInternal(oldRec, newRec);
            // The base class copies the name after the subclass builds the copy, so subclass copy
            // methods need not set it.
            cp.Name = this.Name;
            return cp;
        }

        protected abstract ViewProperty GetCopyAndRewireInternal(PQDataSingleRecord oldRec, PQDataSingleRecord newRec);

        public abstract IPropertyDescriptionNode GetPropertyDescriptionNode();
    }
}
