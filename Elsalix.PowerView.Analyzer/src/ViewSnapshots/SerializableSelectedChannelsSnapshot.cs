/*
 * Keeps the IDs of selected channels as a view property; when a view is copied onto another
 * record, each ID is translated to the matching channel of the new record.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using System.Xml.Serialization;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.ViewSnapshots
{
    /// <summary>
    /// Represents selected channels snapshot
    /// </summary>
    public class SerializableSelectedChannelsSnapshot : ViewProperty
    {
        readonly List<string> _selectedChannels = new List<string>();

        public List<string> SelectedChannels
        {
            get { return _selectedChannels; }
        }

        /// <summary>
        /// Adds channel to selected channels snapshot
        /// </summary>
        public void AddChannel(IPQSimpleProperties props)
        {
            SelectedChannels.Add(props.ID);
        }

        /// <summary>
        /// Adds all specified channels to context for serialization
        /// </summary>
        public void AddRange(IEnumerable<IPQSimpleProperties> props)
        {
            // Each item goes through AddChannel, so only the IDs are kept, not the property
            // objects.
            props.From().ForEach(AddChannel);
        }

        public override IPropertyDescriptionNode GetPropertyDescriptionNode()
        {
            return PropertyDescriptionNode.From(Name, SelectedChannels);
        }

        protected override ViewProperty GetCopyAndRewireInternal(PQDataSingleRecord oldRec, PQDataSingleRecord newRec)
        {
            var newView = new SerializableSelectedChannelsSnapshot();
            // Copying onto the same record keeps the IDs unchanged; otherwise each ID is
            // translated by Rewire.
            if (oldRec.ID == newRec.ID)
            {
                newView.SelectedChannels.AddRange(SelectedChannels);
                return newView;
            }

            foreach (var ch in SelectedChannels)
            {
                newView.SelectedChannels.Add(Rewire(oldRec, newRec, ch));
            }

            return newView;
        }

        /// <summary>
        /// Maps one ID: the old record's own ID becomes the new record's ID, and a channel ID is
        /// matched by position, so the channel at index 2 of the old record's list maps to whatever
        /// ID sits at index 2 of the new one. IDs not found in the old record pass through
        /// unchanged.
        /// </summary>
        string Rewire(PQDataSingleRecord oldRec, PQDataSingleRecord newRec, string channelId)
        {
            if (oldRec.ID == channelId)
            {
                return newRec.ID;
            }

            var channel = oldRec.PQRecord.FindChannel(c => c.ID == channelId);
            if (channel == null)
            {
                return channelId;
            }
            var index = oldRec.PQRecord.PQChannels.IndexOf(channel);

            return newRec.PQRecord.PQChannels[index].ID;
        }
    }
}
