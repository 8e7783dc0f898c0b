/*
 * Stores named views, each holding a list of view properties, and snapshots that group views under
 * a record. Copying to another record rewires each property through GetCopyAndRewire and points
 * the snapshot at the new record's ID.
 */
namespace Elsalix.PowerView.PQ
{
    using System;
    using System.Linq;
    using System.Xml.Serialization;
    using Elsalix.PowerView.Common;

    public class ViewInfo : ViewProperty, IPQSimpleProperties
    {
        /// <summary>
        /// Every new instance gets its own GUID string; the setter lets deserialization restore a
        /// stored one.
        /// </summary>
        private string _id = Guid.NewGuid().ToString();

        public string ID
        {
            get => _id;
            set => _id = value;
        }

        /// <summary>
        /// The copy is a new ViewInfo with a fresh ID and a rewired copy of each property in the
        /// same order.
        /// </summary>
        protected override ViewProperty GetCopyAndRewireInternal(PQDataSingleRecord oldRec, PQDataSingleRecord newRec)
        {
            ViewInfo info = new ViewInfo();

            foreach (ViewProperty property in Properties)
            {
                info.Properties.Add(property.GetCopyAndRewire(oldRec, newRec));
            }

            return info;
        }

        /// <summary>
        /// The node is named after the view and has one child per property, each built by the
        /// property itself.
        /// </summary>
        public override IPropertyDescriptionNode GetPropertyDescriptionNode()
        {
            return new PropertyDescriptionNode(
                Name,
                Properties.Select(p => p.GetPropertyDescriptionNode())
            );
        }

        private SerializableList<ViewProperty> _properties = new SerializableList<ViewProperty>();

        public SerializableList<ViewProperty> Properties
        {
            get => _properties;
            set => _properties = value;
        }
    }

    public class ViewSnapshot : IPQSimpleProperties
    {
        public ViewSnapshot()
        {
        }

        public ViewSnapshot(string name)
        {
            Name = name;
        }

        public ViewSnapshot(string name, PQDataSingleRecord parentRec)
        {
            Name = name;
            RecordId = parentRec.ID;
        }

        public string ID { get; set; } = Guid.NewGuid().ToString();

        [XmlAttribute]
        public string Name { get; set; } = "New view snapshot";

        public string RecordId { get; set; }

        public SerializableList<ViewInfo> Views { get; set; } = new SerializableList<ViewInfo>();

        public ViewSnapshot GetCopyAndRewire(PQDataSingleRecord oldRec, PQDataSingleRecord newRec)
        {
            // The copy keeps the name but gets a new ID from the initializer and takes RecordId
            // from newRec.
            ViewSnapshot newView = new ViewSnapshot()
            {
                Name = Name, 
                RecordId = newRec.ID
            };

            foreach (ViewInfo viewInfo in Views)
            {
                ViewProperty info = viewInfo.GetCopyAndRewire(oldRec, newRec);
                // The as cast adds null to Views if a copy is not a ViewInfo.
                newView.Views.Add(info as ViewInfo);
            }

            return newView;
        }

        /// <summary>
        /// ID and RecordId are not compared. Views are compared by name in order, so the same
        /// views in another order do not match.
        /// </summary>
        public bool IsDeepCopyOf(ViewSnapshot obj)
        {
            if (obj != null && obj.GetType() == GetType())
            {
                if (this.Name != obj.Name) return false;

                if (this.Views != null)
                {
                    if (this.Views.Count != obj.Views.Count) return false;
                    for (int i = 0; i < this.Views.Count; i++)
                    {
                        // The ?. makes a null view in obj compare as a null name instead of
                        // throwing.
                        if (this.Views[i].Name != obj.Views[i]?.Name)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }

            return false;
        }

    }
}
