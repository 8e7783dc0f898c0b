/*
 * Wraps a domain object such as a channel, record, site or event as a tree node, adding display
 * text, check state, colour and grouping attributes. Children live in a NodeCollection. Its insert
 * and remove overrides are the only code that sets a child's parent and Index and tells the owning
 * TreeModel, so Parent, AddNode, HideChildNode and ClearChildNodes all work through it. The
 * TreeModel is found by climbing parents, and check or colour changes are reported to it as
 * checked-list events. Grouping code reads the IGroupable members to decide which nodes share a
 * group and how the group is titled.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.Presentation.NodeGrouping;
using Elsalix.PowerView.Presentation.Properties;
using Elsalix.PowerView.PQ;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using JetBrains.Annotations;
using System.Windows.Forms;
using IBitmap = System.Drawing.Bitmap;

namespace Elsalix.PowerView.Presentation.TreeModel
{
    public class DataNode: IGroupable, ISimpleQuantity
    {
        #region Fields

        /// <summary>
        /// Each mask is ANDed with the node type cast to long. A non-zero result puts the type in
        /// the set: grouped types get a generated title and exportable types show a checkbox.
        /// </summary>
        private const long NodeGroupedMask = 7696581394432L;
        private const long NodeExportableMask = 268369920L;

        private TreeModel _model;
        private NodeCollection _dataNodes;
        private DataNode _parent;
        private object _actualData;
        private string _text;
        private ChkState _checkState;
        /// <summary>
        /// Only the seven-argument constructor sets these four readonly fields; the shorter
        /// constructors leave them at their defaults.
        /// </summary>
        private readonly GroupCriteria _supportedGroupCriteria;
        private readonly QuantityType _quantityType;
        private readonly int          _phaseNo;
        private readonly PhaseType    _phaseType;
        private DataNodeView _dataNodeView;
        /// <summary>
        /// Cached colour. Null means DisplayColor recomputes it from the model's colour scheme on
        /// the next read.
        /// </summary>
        private Color? _customColor;

        #endregion Fields



        #region Properties

        public TreeModel Model
        {
            // A node with no model of its own takes the nearest ancestor's model and caches it, so
            // only the root needs Model assigned. The first non-null value found is kept from then
            // on, and a parentless node without a model returns null.
            get
            {
                if (_model == null && Parent != null)
                    _model = Parent.Model;
                return _model;
            }
            set
            {
                _model = value;
            }
        }

        public NodeCollection DataNodes
        {
            get { return _dataNodes; }
            private set
            {
                _dataNodes = value;
            }
        }

        /// <summary>
        /// Removing through DataNodes detaches the child, resets its Index to -1 and notifies the
        /// model; the node is then kept in HiddenNodes instead of being dropped.
        /// </summary>
        public void HideChildNode(DataNode dataNode)
        {
            this.DataNodes.Remove(dataNode);
            this.HiddenNodes.Add(dataNode);
        }

        public DataNode Parent
        {
            get { return _parent; }
            // The setter never writes _parent itself. Adding this node to the new parent's
            // collection sets it in NodeCollection.InsertItem, and removing it from the old one
            // clears it in RemoveItem. Assigning the current parent again does nothing.
            set
            {
                if (value != _parent)
                {
                    if (_parent != null)
                        _parent.DataNodes.Remove(this);
                    if (value != null)
                        value.DataNodes.Add(this);
                }
            }
        }

        public object ActualData
        {
            get { return _actualData; }
        }

        public bool ShowCheckbox { get; set; }

        public bool EnableEdit
        {
            get
            {
                // Records, sites, sub-sites and view snapshots are the only node kinds reported as
                // editable.
                return
                    this.DataNodeType.IsNodeTypeRecord() ||
                    this.DataNodeType.IsNodeTypeSite() ||
                    this.DataNodeType.IsNodeTypeSubSite() ||
                    this.DataNodeType == DataNodeType.ViewSnapshot;
            }
        }

        public DataNodeType DataNodeType { get; set; }

        public DataNode NextNode
        {
            // Returns the following sibling by Index. For a last child, Index + 1 runs past the
            // collection, so the result is null.
            get
            {
                int index = this.Index;
                if (index >= 0 && index < _parent.DataNodes.Count - 1)
                    return _parent.DataNodes[index + 1];
                return null;
            }
        }

        public virtual string Text
        {
            get
            {
                // Group-like nodes keep their stored text, usually a resource string or a
                // generated group name. Event nodes rebuild the text from the event object on
                // every read. Other nodes mirror the data object's Name when it has one, and
                // otherwise keep the text from ToString or the named constructor.
                switch (this.DataNodeType)
                {
                    case DataNodeType.Group:
                    case DataNodeType.VoltageEventsGroup:
                    case DataNodeType.RvcEventsGroup:
                    case DataNodeType.SignallingEventsGroup:
                    case DataNodeType.AlarmsGroup:
                    case DataNodeType.SystemAlarmsGroup:
                    case DataNodeType.SystemAdvancedAlarmsGroup:
                    case DataNodeType.VoltageEventsGroupNative:
                    case DataNodeType.TabularData:
                    case DataNodeType.PhaseDiagram:
                    case DataNodeType.EnergyData:
                    case DataNodeType.TransientGroup:
                    case DataNodeType.InrushGroup:
                        return _text;

                    case DataNodeType.VoltageEvent:
                        _text = Localization.GetEventGroupDescription(this.ActualData as PQEvent);
                        break;

                    case DataNodeType.SignallingEvent:
                        _text = Localization.GetSignallingEventDescription(this.ActualData as PQSignallingEvent);
                        break;

                    default:
                        var simpleProperties = this.ActualData as IPQSimpleProperties;
                        if (simpleProperties != null)
                            _text = simpleProperties.Name;
                        break;
                }

                return _text;
            }
            set
            {
                Log.DebugWriteLine(this, "Text changed to: ", value);
                // The new text is also written to the data object's Name, so the default branch of
                // the getter returns the same value later. The model is notified only when the
                // value actually changes.
                if (_text != value)
                {
                    var simpleProperties = this.ActualData as IPQSimpleProperties;
                    if (simpleProperties != null)
                        simpleProperties.Name = value;
                    _text = value;
                    NotifyModel();
                }
            }
        }

        public string TextTreeViewFormatted
        {
            get
            {
                // Channels get a label built from their quantity info and phase in tree-view
                // format; every other node uses Text.
                PQChannel channel = this.ActualData as PQChannel;
                if (channel != null)
                    return Localization.GetSymbolPhase(channel.QuantityInfo, DisplayFormatting.TreeViewNodeText, channel);

                return this.Text;
            }
        }

        public string ID
        {
            get
            {
                // Nodes whose data has no simple properties report the empty GUID as a string, so
                // all such nodes share one ID.
                var simpleProperties = this.ActualData as IPQSimpleProperties;
                if (simpleProperties != null)
                    return simpleProperties.ID;
                return Guid.Empty.ToString();
            }
        }

        public ChkState CheckState
        {
            get { return _checkState; }
            set
            {
                // Setting the same state again raises no event. Any other state than Checked is
                // reported as a removal and clears the cached colour, so a node that is checked
                // again gets a fresh scheme colour. Model must be reachable through the parent
                // chain when this runs.
                if (_checkState == value)
                    return;
                _checkState = value;
                if (value == ChkState.Checked)
                    Model.OnNodeAddedToCheckedList(new DataNodeEventArgs(this));
                else
                {
                    Model.OnNodeRemovedFromCheckedList(new DataNodeEventArgs(this));
                    _customColor = null;
                }
            }
        }

        public bool IsChecked
        {
            // Any state other than Unchecked counts as checked, but the setter only ever produces
            // Checked or Unchecked.
            get { return CheckState != ChkState.Unchecked; }
            set
            {
                if (value)
                    CheckState = ChkState.Checked;
                else
                    CheckState = ChkState.Unchecked;
            }
        }

        public bool IsLeaf
        {
            get { return _dataNodes.Count == 0; }
        }

        public bool HasChildren
        {
            get { return !IsLeaf; }
        }

        public bool HasSubSiteChildren
        {
            get
            {
                // The answer comes from the first child only, so children are assumed to share one
                // kind.
                if (IsLeaf)
                    return false;
                return _dataNodes[0].DataNodeType.IsNodeTypeSubSite();
            }
        }

        public bool HasRecordChildren
        {
            get
            {
                if (IsLeaf)
                    return false;
                return _dataNodes[0].DataNodeType.IsNodeTypeRecord();
            }
        }

        public bool ContainsMeasurements
        {
            get
            {
                // Climbs to the enclosing record node. It needs a single record with a time axis
                // and a record holding at least one channel; a node outside any record returns
                // false.
                var recordNode = GetParentRecordNode();
                if (recordNode == null)
                    return false;

                var pqSingleRecord = recordNode.ActualData as PQDataSingleRecord;
                if (pqSingleRecord?.PQTimeAxis == null)
                    return false;

                if (pqSingleRecord.PQRecord == null)
                    return false;

                return pqSingleRecord.PQRecord.PQChannels.Count > 0;
            }
        }

        public bool SupportsGrouping(GroupCriteria groupBy)
        {
            // True when the two flag sets share any bit. For example, a node built with
            // PhaseNoStrict supports a request for PhaseNoStrict combined with other flags.
            return (groupBy & _supportedGroupCriteria) > 0;
        }

        public bool MustGroupSeparately
        {
            get
            {
                // Event, alarm, transient and inrush nodes and their groups are grouped apart from
                // ordinary measurement channels.
                return  DataNodeType == DataNodeType.VoltageEventsGroup||
                        DataNodeType == DataNodeType.VoltageEvent ||
                        DataNodeType == DataNodeType.AlarmsGroup ||
                        DataNodeType == DataNodeType.Alarm ||
                        DataNodeType == DataNodeType.SystemAlarmsGroup ||
                        DataNodeType == DataNodeType.SignallingEventsGroup ||
                        DataNodeType == DataNodeType.SignallingEvent ||
                        DataNodeType == DataNodeType.RvcEvent ||
                        DataNodeType == DataNodeType.RvcEventsGroup ||
                        DataNodeType == DataNodeType.SystemAdvancedAlarmsGroup ||
                        DataNodeType == DataNodeType.TransientGroup ||
                        DataNodeType == DataNodeType.InrushGroup;
            }
        }

        public bool ShouldBePlacedLast
        {
            get
            {
                // Holds only for the group container types, all of which also appear in
                // MustGroupSeparately; single event nodes are not placed last.
                return  DataNodeType == DataNodeType.VoltageEventsGroup ||
                        DataNodeType == DataNodeType.AlarmsGroup ||
                        DataNodeType == DataNodeType.SystemAlarmsGroup ||
                        DataNodeType == DataNodeType.SystemAdvancedAlarmsGroup ||
                        DataNodeType == DataNodeType.SignallingEventsGroup ||
                        DataNodeType == DataNodeType.RvcEventsGroup ||
                        DataNodeType == DataNodeType.TransientGroup ||
                        DataNodeType == DataNodeType.InrushGroup;
            }
        }

        public bool MatchesGroupCriteriaStrict(IGroupable iGroupable, GroupCriteria groupBy)
        {
            switch (groupBy)
            {
                case GroupCriteria.PhaseNoStrict:
                    // && binds tighter than ||. A match needs either this node to be of phase type
                    // A, or both nodes to be of another phase type with equal phase numbers. The
                    // other node's phase type A alone does not give a match.
                    return PhaseType != PhaseType.A && iGroupable.PhaseType != PhaseType.A && this._phaseNo == iGroupable.PhaseNo ||
                                PhaseType == PhaseType.A;
                case GroupCriteria.QuantityTypeStrict:
                    // Quantity types count as equal when their base type and sign agree, whatever
                    // their qualifier.
                    return this._quantityType.GetQuantityTypeWithoutQualifierAndSign() == iGroupable.QuantityType.GetQuantityTypeWithoutQualifierAndSign() &&
                            this._quantityType.GetQuantitySign() == iGroupable.QuantityType.GetQuantitySign();
                default:
                    throw new NotImplementedException("Unknown GroupCriteria");
            }
        }

        public bool MatchesGroupCriteriaLoose(IGroupable iGroupable, GroupCriteria groupBy)
        {
            switch (groupBy)
            {
                case GroupCriteria.PhaseNoStrict:
                    return PhaseType != PhaseType.A && iGroupable.PhaseType != PhaseType.A && this._phaseNo == iGroupable.PhaseNo ||
                                PhaseType == PhaseType.A;
                case GroupCriteria.QuantityTypeStrict:
                    // Unlike the strict variant, this one needs the quantity types to be exactly
                    // equal, qualifier included.
                    return this._quantityType == iGroupable.QuantityType;
                default:
                    throw new NotImplementedException("Unknown GroupCriteria");
            }
        }

        public QuantityType QuantityType
        {
            get { return this._quantityType; }
        }

        public int PhaseNo
        {
            get { return this._phaseNo; }
        }

        public PhaseType PhaseType
        {
            get { return this._phaseType; }
        }

        public int HarmonicNumber
        {
            // Takes the harmonic number from the data's quantity info first, then from the data
            // itself if it is quantity info, and falls back to 0.
            get { return (this.ActualData as ISupportQuantityInfo)?.QuantityInfo.HarmonicNumber ??
                        (this.ActualData as IQuantityInfo)?.HarmonicNumber ??
                            0; }
        }

        #endregion Properties



        #region Constructors

        public DataNode(DataNodeType dataNodeType, DataNodeType parentNodeType, object actualData, GroupCriteria groupBy, QuantityType quantityType, PhaseType phaseType, int phaseNo)
            : this(dataNodeType, actualData)
        {
            this._supportedGroupCriteria = groupBy;
            this._quantityType = quantityType;
            this._phaseType = phaseType;
            this._phaseNo = phaseNo;

            // Grouped node types get a localized title built from the criteria, parent type,
            // quantity and phase. The Text setter runs here, but NotifyModel returns early because
            // a new node has no parent yet.
            if (((long)dataNodeType & NodeGroupedMask) > 0L)
                Text = Localization.GetGroupName(groupBy, parentNodeType, quantityType, phaseType, phaseNo);
        }

        public void AddNode(DataNodeType dataNodeType, object actualData, GroupCriteria groupBy, QuantityType quantityType, PhaseType phaseType, int phaseNo)
        {
            // Passes this node's own type as the parent type, which the group title generation
            // needs.
            DataNode node = new DataNode(dataNodeType, this.DataNodeType, actualData, groupBy, quantityType, phaseType, phaseNo);
            this.DataNodes.Add(node);
        }

        #endregion Constructors
        /// <summary>
        /// Holds children taken out by HideChildNode. They keep no parent or Index while here.
        /// </summary>
        public List<DataNode> HiddenNodes { get; } = new List<DataNode>();
        /// <summary>
        /// Position within the parent's collection, kept by NodeCollection; -1 while the node has
        /// no parent.
        /// </summary>
        public int Index { get; private set; } = -1;

        #region Constructors
        public DataNode(DataNodeType dataNodeType, object actualData)
        {
            _actualData = actualData;
            // Default text is the data's ToString. The switch below replaces it with a resource
            // string for group containers.
            if (actualData != null)
                _text = actualData.ToString();
            this.DataNodeType = dataNodeType;
            _dataNodes = new NodeCollection(this);
            // The checkbox is shown only for node types in the exportable mask.
            ShowCheckbox = ((long)dataNodeType & NodeExportableMask) > 0L;
            switch (dataNodeType)
            {
                case DataNodeType.EnergyData:
                    _text = Resources.EnergyData;
                    break;
                case DataNodeType.SignallingEventsGroup:
                    _text = Resources.SignallingEventsGroup;
                    break;
                case DataNodeType.RvcEventsGroup:
                    _text = Resources.RVCEvents;
                    break;
                case DataNodeType.VoltageEventsGroup:
                    _text = Resources.VoltageEvents;
                    break;
                case DataNodeType.VoltageEventsGroupNative:
                    _text = "VOLTAGE EVENTS (Native)";
                    break;
                case DataNodeType.AlarmsGroup:
                    _text = Resources.Alarms;
                    break;
                case DataNodeType.TabularData:
                    _text = Resources.TabularData;
                    break;
                case DataNodeType.PhaseDiagram:
                    _text = Resources.PhaseDiagram;
                    break;
                case DataNodeType.SystemAlarmsGroup:
                    _text = Resources.SystemAlarmsGroup;
                    break;
                case DataNodeType.SystemAdvancedAlarmsGroup:
                    _text = Resources.SystemAlarmsGroup;
                    break;
                case DataNodeType.TransientGroup:
                    _text = Resources.RecordedTransients;
                    break;
                case DataNodeType.InrushGroup:
                    _text = Resources.RecordedInrush;
                    break;
                default:
                    break;
            }
        }

        public DataNode(DataNodeType dataNodeType, string name, object actualData)
            : this(dataNodeType, actualData)
        {
            // An explicit name overrides any resource text the chained constructor set.
            this._text = name;
        }

        #endregion Constructors


        #region Methods

        public void AddNode(DataNode node)
        {
            DataNodes.Add(node);
        }

        public DataNode AddNode(DataNodeType dataNodeType, object actualData)
        {
            var node = new DataNode(dataNodeType, actualData);
            DataNodes.Add(node);
            return node;
        }

        public override string ToString()
        {
            return this.DataNodeType + ": " + Text;
        }

        private void NotifyModel()
        {
            // Sends a nodes-changed event addressed by the parent's path and this node's Index.
            // Nothing is sent for a root or detached node, or when the model cannot resolve a
            // path.
            var model = Model;
            if (model != null && Parent != null)
            {
                var path = model.GetPath(Parent);
                if (path != null)
                {
                    var args = new TreeModelEventArgs(path, new[] { Index }, new DataNode[] { this });
                    model.OnNodesChanged(args);
                }
            }
        }

        public IEnumerable<DataNode> GetAllChildren()
        {
            // Lazy depth-first pre-order walk of all descendants, excluding this node: each child
            // is yielded before its own subtree.
            if (!HasChildren)
                yield break;

            foreach (var child in DataNodes)
            {
                yield return child;
                foreach (var c in child.GetAllChildren())
                    yield return c;
            }
        }

        public IEnumerable<DataNode> GetAllChildren(Predicate<DataNode> match)
        {
            return this.GetAllChildren().Where(node => match.Invoke(node));
        }

        public DataNode FindChildNode([NotNull]Predicate<DataNode> predicate)
        {
            return DataNodes.FirstOrDefault(dataNode => predicate.Invoke(dataNode));
        }

        public DataNode FindForAllChildren([NotNull]Predicate<DataNode> match)
        {
            // Unlike GetAllChildren, this search tests this node first and then its descendants in
            // pre-order.
            if (match(this))
            {
                return this;
            }
            return GetAllChildren().FirstOrDefault(childNode => match(childNode));
        }

        public DataNode GetChildNodeByContents(PQSubSite data)
        {
            // Compares by reference and looks only at direct children.
            return DataNodes.FirstOrDefault(dataNode => dataNode.ActualData == data);
        }

        public DataNode GetChildNodeByContents(DataNodeType dataNodeType)
        {
            return DataNodes.FirstOrDefault(dataNode => dataNode.DataNodeType == dataNodeType);
        }

        public bool HasCheckedChildren
        {
            // Scans the whole subtree and stops at the first checked descendant.
            get { return GetAllChildren().Any(dataNode => dataNode.IsChecked); }
        }

        public virtual bool ShowIcon
        {
            // A node whose type has any DataFilter bit shows no icon.
            get { return (this.DataNodeType & DataNodeType.DataFilter) == 0; }
        }

        public virtual IBitmap IconSmall
        {
            get { return Localization.GetSmallNodeIcon(this); }
        }

        public bool IsCut
        {
            get { return PresentationModel.IsNodeCut(this); }
        }

        internal void ClearAllChildActualData()
        {
            // Recurses first so the whole subtree drops its data. The collection is then set to
            // null, so nothing may read this node's children afterwards.
            if (DataNodes != null)
            {
                foreach (var childNode in DataNodes)
                {
                    childNode.ClearAllChildActualData();
                }
            }
            _dataNodes = null;
            this._actualData = null;
        }

        internal void ClearChildNodes()
        {
            if (DataNodes != null && DataNodes.Count > 0)
            {
                // A ToList copy is used because each Remove changes the collection. Each removal
                // still goes through RemoveItem, which detaches the node and notifies the model.
                foreach (var node in DataNodes.ToList())
                    DataNodes.Remove(node);
            }
        }

        public DataNodeView DataNodeView
        {
            get
            {
                // Created on first access and reused afterwards.
                if (_dataNodeView == null)
                    _dataNodeView = new DataNodeView(this, new WindowPropertiesFactory());
                return _dataNodeView;
            }
        }

        public DataNode GetParentRecordNode()
        {
            DataNode iNode = this;

            // Starts with this node itself, so a record node returns itself. Returns null when no
            // ancestor is a record.
            while (iNode != null && !iNode.DataNodeType.IsNodeTypeRecord())
                iNode = iNode.Parent;

            return iNode;
        }

        public IEnumerable<DataNode> GetCheckedNodes()
        {
            // Pre-order walk without recursion. A leaf root yields nothing, not even itself. The
            // walk goes down to the first child when there is one. Otherwise it climbs while no
            // next sibling exists, stopping at a direct child of this node, then moves to the next
            // sibling. For a root with children A (child A1) and B, the order is root, A, A1, up
            // to A, B, then null.
            if (!HasChildren)
                yield break;

            var iNode = this;

            while (iNode != null)
            {
                if (iNode.IsChecked)
                    yield return iNode;

                if (iNode.HasChildren)
                    iNode = iNode.DataNodes[0];
                else
                {
                    while (iNode.NextNode == null && iNode.Parent != null && iNode.Parent != this)
                        iNode = iNode.Parent;
                    iNode = iNode.NextNode;
                }
            }
        }

        public IEnumerable<DataNode> GetCheckedNodes(Predicate<DataNode> match)
        {
            return this.GetCheckedNodes().Where(node => match.Invoke(node));
        }

        public Color DisplayColor
        {
            get
            {
                // The colour is taken from the scheme only once and cached. Single-harmonic
                // quantities are coloured by phase number and harmonic number; all others by
                // quantity, phase type and phase number.
                if (!_customColor.HasValue)
                {
                    if (!this._quantityType.IsSingleHarmonic())
                        _customColor = Model.ColorScheme.GetColor(this._quantityType, this._phaseType, this._phaseNo);
                    else
                        _customColor = Model.ColorScheme.GetColor(this._phaseNo, this.HarmonicNumber);
                }

                return _customColor.Value;
            }
            set
            {
                // A checked node is reported as added to the checked list again so that listeners
                // pick up the new colour.
                _customColor = value;
                if (IsChecked)
                    Model.OnNodeAddedToCheckedList(new DataNodeEventArgs(this));
            }
        }

        protected IEnumerable<DataNode> GetDataNodes()
        {
            // Returns a copy, so callers may change the tree while iterating.
            return _dataNodes.ToList();
        }

        public IEnumerable<DataNode> GetDataNodes(DataNodeType dataNodeType)
        {
            // Matches when the child's type shares any flag bit with the requested type; the
            // result is a copy.
            return _dataNodes.Where(dataNode => (dataNode.DataNodeType & dataNodeType) > 0).ToList();
        }

        public void AddNodes(IEnumerable<DataNode> dataNodes)
        {
            foreach (var node in dataNodes)
                this.AddNode(node);
        }
        #endregion Methods


        #region Nested classes

        /// <summary>
        /// Child list that keeps each child's parent link and Index in step with its position and
        /// reports every insert and removal to the owner's model.
        /// </summary>
        public class NodeCollection : Collection<DataNode>
        {
            private readonly DataNode _owner;

            public NodeCollection(DataNode owner)
            {
                _owner = owner;
            }

            protected override void ClearItems()
            {
                // Removes from the end one at a time, so each child passes through RemoveItem and
                // is detached and reported. Removing the last item means no other Index has to be
                // shifted.
                while (this.Count != 0)
                    this.RemoveAt(Count - 1);
            }

            protected override void InsertItem(int index, DataNode item)
            {
                if (item == null)
                    throw new ArgumentNullException("item");

                // Inserting a node that is already a child of this owner is silently ignored. A
                // node from another parent is first removed there, so a node never sits in two
                // collections.
                if (item.Parent != _owner)
                {
                    if (item.Parent != null)
                        item.Parent.DataNodes.Remove(item);

                    item._parent = _owner;
                    // Items at or after the insertion point move up by one. For example, inserting
                    // Z at 1 into [X(0), Y(1)] gives Z Index 1 and Y Index 2.
                    item.Index = index;
                    for (int i = index; i < Count; i++)
                        this[i].Index += 1;
                    base.InsertItem(index, item);

                    // The model is told after the base insert, so listeners see the node already
                    // in place.
                    this._owner.Model?.OnNodeInserted(this._owner, index, item);
                }
            }

            protected override void RemoveItem(int index)
            {
                DataNode item = this[index];
                item._parent = null;
                item.Index = -1;
                // Later items move down by one. For example, removing index 0 from [X, Y, Z] sets
                // X to -1, Y to 0 and Z to 1.
                for (int i = index + 1; i < Count; i++)
                    this[i].Index -= 1;
                base.RemoveItem(index);

                _owner.Model?.OnNodeRemoved(_owner, index, item);
            }

            protected override void SetItem(int index, DataNode item)
            {
                if (item == null)
                    throw new ArgumentNullException("item");

                // Replacing means removing the old item first. If the new item is already a child,
                // it is removed from its current Index too and the target index is clamped to the
                // shortened count before it is inserted again.
                this.RemoveAt(index);
                if (item.Parent == _owner)
                {
                    this.RemoveAt(item.Index);
                    index = Math.Min(index, Count);
                }
                this.InsertItem(index, item);
            }
        }

        #endregion Nested classes
    }
}
