/*
 * Builds and maintains a tree of nodes that wrap data objects for display in a tree view, with
 * check states, display colors, grouping rules and localized names. Each node owns a
 * NodeCollection of children. Every insert, remove or replace goes through that collection, which
 * keeps each child's parent link and Index in step and reports the change to the TreeModel. The
 * model is found lazily by walking up parents. Check changes, color changes and renames are pushed
 * to that model so views can refresh. Traversal helpers walk the subtree depth-first, and grouping
 * helpers compare quantity type and phase between nodes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;

using PQ = Elsalix.PowerView.PQ;
using Common = Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// A tree node that wraps one data object and takes part in grouping by phase and quantity
    /// type; its children, parent and Index are kept consistent by the nested NodeCollection.
    /// </summary>
    public class DataNode : IGroupable, ISimpleQuantity
    {
        /// <summary>
        /// Set directly on a root, or cached from the parent on first read by the Model getter.
        /// </summary>
        private TreeModel _model;
        /// <summary>
        /// Created once in the base constructor, so it is never null for a constructed node.
        /// </summary>
        private readonly NodeCollection _dataNodes;
        /// <summary>
        /// Written only by NodeCollection when this node is inserted into or removed from a
        /// parent's children.
        /// </summary>
        private DataNode _parent;
        private object _actualData;
        private string _text;
        /// <summary>
        /// Checked raises the model's added-to-checked-list event; any other value raises the
        /// removed event.
        /// </summary>
        private ChkState _checkState;
        private readonly PQ.GroupCriteria _supportedGroupCriteria;
        private readonly PQ.QuantityType _quantityType;
        private readonly int _phaseNo;
        private readonly PQ.PhaseType _phaseType;
        private DataNodeView _dataNodeView;
        /// <summary>
        /// Null means no color has been picked or computed yet; DisplayColor fills it on first
        /// read.
        /// </summary>
        private Color? _customColor;

        public TreeModel Model
        {
            get
            {
                // Walks up the parent chain recursively and caches the first non-null model found,
                // so later reads skip the walk.
                if (this._model == null && this.Parent != null)
                {
                    _model = this.Parent.Model;
                }

                return _model;
            }
            set
            {
                _model = value;
            }
        }

        public Collection<DataNode> DataNodes
        {
            get
            {
                return this._dataNodes;
            }
        }
        /// <summary>
        /// Move a child node to list of HiddenNodes
        /// </summary>
        public void HideChildNode(DataNode dataNode)
        {
            // Removing through DataNodes clears the child's parent link and sets its Index to -1,
            // so a hidden node has no parent.
            DataNodes.Remove(dataNode);
            HiddenNodes.Add(dataNode);
        }
        /// <summary>
        /// Show node
        /// </summary>
        public void ShowChildNode(DataNode dataNode)
        {
            // The node is appended at the end of the children, not put back at the position it was
            // hidden from.
            DataNodes.Add(dataNode);
            HiddenNodes.Remove(dataNode);
        }

        public DataNode Parent
        {
            get
            {
                return this._parent;
            }
            set
            {
                // Only the collections are changed here; NodeCollection.InsertItem and RemoveItem
                // set _parent, so assigning null simply detaches the node.
                if (value != this._parent)
                {
                    this._parent?.DataNodes.Remove(this);
                    value?.DataNodes.Add(this);
                }
            }
        }

        public object ActualData
        {
            get
            {
                return this._actualData;
            }
        }

        public bool ShowCheckbox { get; set; }
        public bool EnableEdit
        {
            get
            {
                // Records, sites, sub-sites and view snapshots can be edited; every other node
                // type cannot.
                return NodeType.IsNodeTypeRecord(this.DataNodeType)
                    || NodeType.IsNodeTypeSite(this.DataNodeType)
                    || NodeType.IsNodeTypeSubSite(this.DataNodeType)
                    || this.DataNodeType == DataNodeType.ViewSnapshot;
            }
        }

        public DataNodeType DataNodeType { get; set; }

        /// <summary>
        /// Nodes set aside by HideChildNode; they are not in DataNodes and have no parent while
        /// listed here.
        /// </summary>
        public List<DataNode> HiddenNodes { get; } = new List<DataNode>();
        /// <summary>
        /// Position among the parent's children, kept current by NodeCollection; -1 while the node
        /// has no parent.
        /// </summary>
        public int Index { get; private set; } = -1;

        public DataNode PreviousNode
        {
            get
            {
                int index = this.Index;
                // Index greater than 0 means the node sits in a parent's collection, so _parent is
                // set here.
                if (index > 0)
                {
                    return this._parent.DataNodes[index - 1];
                }
                return null;
            }
        }

        public DataNode NextNode
        {
            get
            {
                int index = this.Index;
                // For children A(0), B(1), C(2): A and B return the next sibling, while C (index 2
                // = Count - 1) and a detached node (-1) return null.
                if (index >= 0 && index < this._parent.DataNodes.Count - 1)
                {
                    return this._parent.DataNodes[index + 1];
                }
                return null;
            }
        }

        /// <summary>
        /// Get or set the name of the node
        /// At runtime the text changes according to the current state of the node (see code for details)
        /// </summary>
        public virtual string Text
        {
            get
            {
                // Some types keep the stored name, while others rebuild it from ActualData on
                // every read and store the result back into _text.
                switch (DataNodeType)
                {
                    case DataNodeType.EnergyData:
                    case DataNodeType.AlarmsGroup:
                    case DataNodeType.VoltageEventsGroup:
                    case DataNodeType.VoltageEventsGroupNative:
                    case DataNodeType.TabularData:
                    case DataNodeType.PhaseDiagram:
                    case DataNodeType.Group:
                    case DataNodeType.SystemAlarmsGroup:
                    case DataNodeType.SignallingEventsGroup:
                        // Use the given name as is
                        break;

                    case DataNodeType.VoltageEvent:
                        // Get current localized text
                        _text = Localization.GetEventGroupDescription(this.ActualData as PQ.PQEvent);
                        break;

                    case DataNodeType.SignallingEvent:
                        // Get current localized text
                        _text = Localization.GetSignallingEventDescription(this.ActualData as PQ.PQSignallingEvent);
                        break;

                    case DataNodeType.RvcEventsGroup:
                        break;

                    case DataNodeType.RvcEvent:
                        _text = Localization.GetRvcEventDescription(this.ActualData as PQ.PQRvc);
                        break;

                    // Other types take the wrapped object's Name when it exposes one; otherwise
                    // the text set in the constructor or the setter is returned.
                    default:
                        // Try to get the name from the encapsulated data
                        if (this.ActualData is PQ.IPQSimpleProperties)
                            _text = ((PQ.IPQSimpleProperties)this.ActualData).Name;

                        break;
                }

                return _text;
            }
            set
            {
                Common.Log.DebugWriteLine(this, "Text changed to: ", value);
                // Compared with the stored field, not the recomputed getter, so for event types a
                // rename can be detected as a change even when the displayed text is rebuilt
                // afterwards.
                if (_text != value)
                {
                    // The new name is also written into the wrapped object, so the data and the
                    // node stay in step.
                    if (this.ActualData is PQ.IPQSimpleProperties)
                    {
                        ((PQ.IPQSimpleProperties)ActualData).Name = value;
                    }
                    _text = value;

                    // Tells the model the node changed so the tree view can redraw it.
                    NotifyModel();
                }
            }
        }

        /// <summary>
        /// Name of node formatted to display in the TreeView
        /// </summary>
        public string TextTreeViewFormatted
        {
            get
            {
                PQ.PQChannel channel = this.ActualData as PQ.PQChannel;

                if (channel != null)
                {
                    // Channel nodes show a localized symbol and phase built from the channel's
                    // quantity info instead of the plain text.
                    return Localization.GetSymbolPhase(channel.QuantityInfo, DisplayFormatting.TreeViewNodeText, channel);
                }
                else
                {
                    return this.Text;
                }
            }
        }

        /// <summary>
        /// If contents is a Simple Properties instance, it's ID can be queried at any time.
        /// </summary>
        public string ID
        {
            get
            {
                PQ.IPQSimpleProperties simpleProperties = this.ActualData as PQ.IPQSimpleProperties;

                if (simpleProperties != null)
                {
                    return simpleProperties.ID;
                }
                else
                {
                    // Nodes without simple properties all share the all-zero GUID string, so this
                    // value does not tell such nodes apart.
                    return Guid.Empty.ToString();
                }
            }
        }

        public ChkState CheckState
        {
            get
            {
                return this._checkState;
            }
            set
            {
                // Setting the same state again raises no event.
                if (_checkState == value)
                    return;

                _checkState = value;
                if (value == ChkState.Checked)
                {
                    // The model is read without a null check here, so the node needs to be
                    // reachable from a model before its state changes.
                    this.Model.OnNodeAddedToCheckedList(new DataNodeEventArgs(this));
                }
                else
                {
                    this.Model.OnNodeRemovedFromCheckedList(new DataNodeEventArgs(this));
                    // Any change away from Checked also drops the stored color, so the next
                    // DisplayColor read takes the scheme color again.
                    this._customColor = null; // reset to default color on check/uncheck
                }
            }
        }

        public object Tag { get; set; }

        public bool IsChecked
        {
            get
            {
                // True for every state other than Unchecked, not only Checked.
                return this.CheckState != ChkState.Unchecked;
            }
            set
            {
                if (value)
                {
                    // Goes through CheckState so the model events fire.
                    this.CheckState = ChkState.Checked;
                }
                else
                {
                    this.CheckState = ChkState.Unchecked;
                }
            }
        }

        public Boolean IsLeaf
        {
            get
            {
                // Hidden nodes are not counted, so a node whose children are all hidden is a leaf.
                return this._dataNodes.Count == 0;
            }
        }

        public bool HasChildren
        {
            get
            {
                return !IsLeaf;
            }
        }

        public bool HasSubSiteChildren
        {
            get
            {
                if (this.IsLeaf)
                {
                    return false;
                }

                // Only the first child is examined, so the result assumes all children are of one
                // kind.
                return NodeType.IsNodeTypeSubSite(this._dataNodes[0].DataNodeType);
            }
        }

        public bool HasRecordChildren
        {
            get
            {
                if (this.IsLeaf)
                {
                    return false;
                }

                // Like HasSubSiteChildren, only the first child decides.
                return NodeType.IsNodeTypeRecord(this._dataNodes[0].DataNodeType);
            }
        }

        /// <summary>
        /// Return true if the parent record node holds a time axis and measured channels
        /// </summary>
        public Boolean ContainsMeasurements
        {
            get
            {
                // The search starts at this node itself, so a record node checks its own data.
                DataNode recordNode = this.GetParentRecordNode();

                if (recordNode == null)
                    return false;

                // A record node normally holds a PQDataSingleRecord. Other data there, or cleared
                // data, makes record null, which counts as no measurements.
                PQ.PQDataSingleRecord record = recordNode.ActualData as PQ.PQDataSingleRecord;

                if (record == null || record.PQTimeAxis == null || record.PQRecord == null || record.PQRecord.PQChannels.Count == 0)
                    return false;

                return true;
            }
        }

        #region IGroupable members

        public Boolean SupportsGrouping(PQ.GroupCriteria groupBy)
        {
            // Bit-flag test: with supported criteria Phase | QuantityType, asking for Phase leaves
            // a non-zero result and returns true.
            return ((groupBy & this._supportedGroupCriteria) > 0);
        }

        public bool MustGroupSeparately
        {
            get
            {
                // Event and alarm nodes and their groups are kept out of ordinary grouping.
                return (
                       (this.DataNodeType == DataNodeType.VoltageEventsGroup)
                    || (this.DataNodeType == DataNodeType.VoltageEvent)
                    || (this.DataNodeType == DataNodeType.AlarmsGroup)
                    || (this.DataNodeType == DataNodeType.Alarm)
                    || (this.DataNodeType == DataNodeType.SystemAlarmsGroup)
                    || (this.DataNodeType == DataNodeType.SignallingEventsGroup)
                    || (this.DataNodeType == DataNodeType.SignallingEvent)
                    || (this.DataNodeType == DataNodeType.RvcEvent)
                    || (this.DataNodeType == DataNodeType.RvcEventsGroup)
                    );
            }
        }

        public bool ShouldBePlacedLast
        {
            get
            {
                // Only the group containers of those types go to the end, not the single events.
                return (
                       (this.DataNodeType == DataNodeType.VoltageEventsGroup)
                    || (this.DataNodeType == DataNodeType.AlarmsGroup)
                    || (this.DataNodeType == DataNodeType.SystemAlarmsGroup)
                    || (this.DataNodeType == DataNodeType.SignallingEventsGroup)
                    || (this.DataNodeType == DataNodeType.RvcEventsGroup)
                    );
            }
        }

        public Boolean MatchesGroupCriteriaStrict(IGroupable iGroupable, PQ.GroupCriteria groupBy)
        {
            // groupBy must be exactly one criterion; a combined flag value falls through to the
            // exception.
            switch (groupBy)
            {
                case PQ.GroupCriteria.Phase:
                    // True when this node is single-phase whatever the other node is, or when both
                    // are multi-phase with equal phase numbers; only this node's phase type is
                    // checked for Single, so swapping the two nodes can change the result.
                    return ((this.PhaseType != PQ.PhaseType.Single &&
                             iGroupable.PhaseType != PQ.PhaseType.Single &&
                             this._phaseNo == iGroupable.PhaseNo) || this.PhaseType == PQ.PhaseType.Single);
                case PQ.GroupCriteria.QuantityType:
                    // The base quantity type and the sign must both match, so two quantities that
                    // differ only in their qualifier still group together.
                    return PQ.PQConversion.GetQuantityTypeWithoutQualifierAndSign(this._quantityType) == PQ.PQConversion.GetQuantityTypeWithoutQualifierAndSign(iGroupable.QuantityType)
                        && PQ.PQConversion.GetQuantitySign(this._quantityType) == PQ.PQConversion.GetQuantitySign(iGroupable.QuantityType);
                default:
                    throw new NotImplementedException("Unknown GroupCriteria");
            }
        }

        /// <summary>
        /// Method used to check if this instance 'iGroupable' complies to grouping rules
        /// This method returns true if:
        /// - PhaseType of any is Single
        /// - Phase numbers are equal
        /// </summary>
        public Boolean MatchesGroupCriteriaLoose(IGroupable iGroupable, PQ.GroupCriteria groupBy)
        {
            switch (groupBy)
            {
                case PQ.GroupCriteria.Phase:
                    // Same phase rule as the strict match.
                    return ((this.PhaseType != PQ.PhaseType.Single &&
                             iGroupable.PhaseType != PQ.PhaseType.Single &&
                             this._phaseNo == iGroupable.PhaseNo) || this.PhaseType == PQ.PhaseType.Single);
                case PQ.GroupCriteria.QuantityType:
                    // Here the full quantity type must be equal, qualifier and sign included.
                    return this._quantityType == iGroupable.QuantityType;
                default:
                    throw new NotImplementedException("Unknown GroupCriteria");
            }
        }

        #endregion

        #region ISimpleQuantity members

        public PQ.QuantityType QuantityType
        {
            get { return this._quantityType; }
            // The setters assign to their own argument and leave the readonly field unchanged; the
            // values come only from the constructor.
            set { value = this._quantityType; }
        }

        public int PhaseNo
        {
            get { return this._phaseNo; }
            set { value = this._phaseNo; }
        }

        public PQ.PhaseType PhaseType
        {
            get { return this._phaseType; }
            set { value = this._phaseType; }
        }

        public int HarmonicNumber
        {
            get 
            {
                // Objects that carry quantity info are checked first, then objects that are
                // quantity info themselves; any other data gives 0.
                if (ActualData is PQ.ISupportQuantityInfo)
                {
                    PQ.ISupportQuantityInfo supportQuantityInfo = ActualData as PQ.ISupportQuantityInfo;
                    if (supportQuantityInfo != null)
                        return supportQuantityInfo.QuantityInfo.HarmonicNumber;
                }
                else if (ActualData is PQ.IQuantityInfo)
                {
                    PQ.IQuantityInfo quantityInfo = ActualData as PQ.IQuantityInfo;
                    if (quantityInfo != null)
                        return quantityInfo.HarmonicNumber;
                }
                
                return 0;
            }
        }

        #endregion

        /// <summary>
        /// The quantity type, phase and grouping criteria are fixed here and stay readonly for the
        /// node's life.
        /// </summary>
        public DataNode(DataNodeType dataNodeType, DataNodeType parentNodeType, object actualData, PQ.GroupCriteria groupBy, PQ.QuantityType quantityType, PQ.PhaseType phaseType, int phaseNo)
            : this(dataNodeType, actualData)
        {
            this._supportedGroupCriteria = groupBy;
            this._quantityType = quantityType;
            this._phaseType = phaseType;
            this._phaseNo = phaseNo;

            // For group nodes the localized group name replaces the default text; the Text setter
            // also writes it into ActualData if that exposes a Name, and its model notification
            // does nothing yet because the node has no parent.
            if ((dataNodeType & DataNodeType.Group) > 0)
            {
                this.Text = Localization.GetGroupName(groupBy, parentNodeType, quantityType, phaseType, phaseNo);
            }

        }

        // This method should not be used except for Group nodes. In this case the method
        // adds a group node to its child.
        public void AddNode(DataNodeType dataNodeType, object actualData, PQ.GroupCriteria groupBy, PQ.QuantityType quantityType, PQ.PhaseType phaseType, int phaseNo)
        {
            // The new group node gets this node's type as its parent type, which feeds the
            // localized group name.
            DataNode dataNode = new DataNode(dataNodeType, this.DataNodeType, actualData, groupBy, quantityType, phaseType, phaseNo);
            // Adding through DataNodes sets the child's parent and Index and notifies the model.
            this.DataNodes.Add(dataNode);
        }

        public DataNode(DataNodeType dataNodeType, object actualData)
        {
            this._actualData = actualData;

            // ToString of the data is only the default name; the switch below and the named
            // constructor can replace it.
            if (actualData != null)
            {
                this._text = actualData.ToString();
            }

            this.DataNodeType = dataNodeType;

            // Created before anything can add children, since every child operation goes through
            // this collection.
            this._dataNodes = new NodeCollection(this);

            // Nodes whose type carries the Checkable flag show a checkbox.
            this.ShowCheckbox = ((int)(dataNodeType & DataNodeType.Checkable) > 0);

            // Group-like types get a fixed resource name in place of the data's ToString.
            switch (dataNodeType)
            {
                case DataNodeType.EnergyData:
                    this._text = Properties.Resources.EnergyData;
                    break;

                case DataNodeType.SignallingEventsGroup:
                    this._text = Properties.Resources.SignallingEventsGroup;
                    break;

                case DataNodeType.RvcEventsGroup:
                    this._text = Properties.Resources.RVCEvents;
                    break;

                case DataNodeType.VoltageEventsGroup:
                    this._text = Properties.Resources.VoltageEvents;
                    break;

                case DataNodeType.VoltageEventsGroupNative:
                    this._text = "VOLTAGE EVENTS (Native)";
                    break;

                case DataNodeType.AlarmsGroup:
                    this._text = Properties.Resources.Alarms;
                    break;

                case DataNodeType.TabularData:
                    this._text = Properties.Resources.TabularData;
                    break;

                case DataNodeType.PhaseDiagram:
                    this._text = Properties.Resources.PhaseDiagram;
                    break;

                case DataNodeType.SystemAlarmsGroup:
                    this._text = Properties.Resources.SystemAlarmsGroup;
                    break;
            }
        }

        public DataNode(DataNodeType dataNodeType, String name, object actualData)
            : this(dataNodeType, actualData)
        {
            // The given name wins over both the data's ToString and the resource names set by the
            // chained constructor.
            this._text = name;
        }

        public DataNode AddNode(DataNode node)
        {
            // A node that already has a parent is moved here, since NodeCollection first removes
            // it from its old parent.
            this.DataNodes.Add(node);
            return node;
        }

        public DataNode AddNode(DataNodeType dataNodeType, object actualData)
        {
            DataNode newDataNode = new DataNode(dataNodeType, actualData);
            this.DataNodes.Add(newDataNode);

            return newDataNode;
        }

        public DataNode AddNode(DataNodeType dataNodeType, String nodeName, object actualData)
        {
            DataNode newDataNode = new DataNode(dataNodeType, nodeName, actualData);
            this.DataNodes.Add(newDataNode);

            return newDataNode;
        }

        public override string ToString()
        {
            // Uses the Text getter, so event nodes show their current localized description.
            return this.DataNodeType.ToString() + ": " + this.Text;
        }

        protected void NotifyModel()
        {
            TreeModel model = Model;
            // Root nodes and nodes not yet linked to a model send nothing.
            if (model != null && Parent != null)
            {
                TreePath path = model.GetPath(Parent);

                if (path != null)
                {
                    // The change is reported as this node's slot under its parent's path, using
                    // the Index kept by NodeCollection.
                    TreeModelEventArgs args = new TreeModelEventArgs(path, new[] { Index }, new[] { this });
                    model.OnNodesChanged(args);
                }
            }
        }

        /// <summary>
        /// Get an IEnumarable collection of all children nodes in this node (including child nodes)
        /// </summary>
        public IEnumerable<DataNode> GetAllChildren()
        {
            // Depth-first pre-order, self excluded: for A with children B (with child D) and C, it
            // yields B, D, C.
            DataNode node = this;
            if (node.HasChildren)
            {
                foreach (DataNode child in node.DataNodes)
                {
                    yield return child;

                    // Each level adds a nested iterator, so deep trees cost more per item.
                    foreach (DataNode item in child.GetAllChildren())
                    {
                        yield return item;
                    }
                }
            }
        }

        /// <summary>
        /// Get an IEnumarable collection of all children nodes in this node (including child nodes)
        /// </summary>
        public IEnumerable<DataNode> GetAllChildren(Predicate<DataNode> match)
        {
            DataNode node = this;
            // Filters the pre-order walk lazily; the predicate is called once per descendant.
            foreach (DataNode child in node.GetAllChildren())
            {
                if (match(child))
                {
                    yield return child;
                }
            }
        }



        ///<summary>
        /// Method searches for a direct child of this node that satisfies the match
        /// </summary>
        public DataNode FindChildNode(Predicate<DataNode> predicate)
        {
            // Only direct children are tested, in their current order; the first match is
            // returned.
            foreach (DataNode node in DataNodes)
            {
                if (predicate(node))
                    return node;
            }
            return null;
        }

        // Method searches for any node that satisfies the match
        public DataNode FindForAllChildren(Predicate<DataNode> match)
        {
            // This node is tested first, then its descendants in pre-order; the first match wins.
            if (match(this))
            {
                return this;
            }
            else
            {
                foreach (DataNode node in GetAllChildren())
                {
                    if (match(node))
                    {
                        return node;
                    }
                }

                return null;
            }
        }

        public DataNode GetChildNodeByContents(PQ.PQSubSite data)
        {
            foreach (DataNode node in DataNodes)
            {
                // Matches by reference, not by value equality.
                if (node.ActualData == data)
                    return node;
            }
            return null;
        }

        public DataNode GetChildNodeByContents(DataNodeType dataNodeType)
        {
            foreach (DataNode node in DataNodes)
            {
                if (node.DataNodeType == dataNodeType)
                    return node;
            }
            return null;
        }

        #region View & Clipboard logic
        /// <summary>
        /// Test if node is checked somewhere along its children
        /// </summary>
        public Boolean HasCheckedChildren
        {
            get
            {
                // The node's own check state is not counted, only its descendants'.
                foreach (DataNode node in this.GetAllChildren())
                {
                    if (node.IsChecked == true)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public virtual bool ShowIcon
        {
            get
            {
                // Nodes whose type carries the DataFilter flag show no icon.
                return ((this.DataNodeType & DataNodeType.DataFilter) == 0);
            }
        }

        public virtual Bitmap IconSmall
        {
            get
            {
                return Localization.GetSmallNodeIcon(this);
            }
        }

        public bool IsCut
        {
            get { return PresentationModel.IsNodeCut(this); }
        }

        /// <summary>
        /// Only ever used for PQPresentationData
        /// </summary>
        internal void ClearAllChildActualData()
        {
            if (this.DataNodes != null)
            {
                // Clears bottom-up through the whole subtree; the nodes stay attached and only
                // lose their data.
                foreach (DataNode child in this.DataNodes)
                {
                    child.ClearAllChildActualData();
                }
            }

            this._actualData = null;
        }


        /// <summary>
        /// Only ever used for PQPresentationData
        /// </summary>
        internal void ClearChildNodes()
        {
            if (this.DataNodes != null && this.DataNodes.Count > 0)
            {
                // The children are copied first because removing from DataNodes while enumerating
                // it would break the enumerator.
                List<DataNode> virtualDataNodes = new List<DataNode>();

                foreach (DataNode node in this.DataNodes)
                {
                    virtualDataNodes.Add(node);
                }

                foreach (DataNode node in virtualDataNodes)
                {
                    // Each removal runs RemoveItem, so the child's parent link and Index are reset
                    // and the model is told.
                    this.DataNodes.Remove(node);
                }
            }
        }

        public DataNodeView DataNodeView
        {
            get
            {
                // Created on first access and kept for the node's life.
                if (this._dataNodeView == null)
                {
                    this._dataNodeView = new DataNodeView(this);
                }

                return this._dataNodeView;
            }
        }

        /// <summary>
        /// Returns parent record node if exists, otherwise - null.
        /// </summary>
        public DataNode GetParentRecordNode()
        {
            DataNode node = this;

            // Stops at the first record node going up, this node included, or returns null at the
            // root.
            while (node != null && !NodeType.IsNodeTypeRecord(node.DataNodeType))
            {
                node = node.Parent;
            }

            return node;
        }


        /// <summary>
        /// Get an IEnumarable collection of all checked nodes in this node subtree (including self)
        /// </summary>
        public IEnumerable<DataNode> GetCheckedNodes()
        {
            DataNode root = this;
            // A node without children yields nothing, even when it is checked itself.
            if (root.HasChildren)
            {
                DataNode tmp = root;
                // Iterative pre-order walk that uses NextNode and Parent instead of recursion.
                while (tmp != null)
                {
                    // Process node...
                    if (tmp.IsChecked)
                        yield return tmp;

                    if (tmp.HasChildren)
                    {
                        // Goes down to the first child before moving to any sibling.
                        tmp = tmp.DataNodes[0];
                        continue;
                    }

                    // Climbs out of finished branches but never above a direct child of the root,
                    // so the walk stays inside this subtree.
                    while (tmp.NextNode == null && tmp.Parent != null && tmp.Parent != root)
                    {
                        tmp = tmp.Parent;
                    }

                    // Root R with children A (with child A1) and B visits R, A, A1; from A1 it
                    // climbs to A, moves to B, and B's null NextNode ends the loop.
                    tmp = tmp.NextNode;
                }
            }
        }

        /// <summary>
        /// Get an IEnumarable collection of all checked nodes in this node (including child nodes)
        /// </summary>
        public IEnumerable<DataNode> GetCheckedNodes(Predicate<DataNode> match)
        {
            DataNode node = this;
            foreach (DataNode child in node.GetCheckedNodes())
            {
                if (match(child))
                {
                    yield return child;
                }
            }
        }

        #endregion

        #region Color related
        public Color DisplayColor
        {
            get
            {
                if (!_customColor.HasValue)
                {
                    // Single-harmonic quantities are colored by phase and harmonic number, and all
                    // others by quantity type and phase.
                    if (!PQ.PQConversion.IsSingleHarmonic(_quantityType))
                        _customColor = this.Model.ColorScheme.GetColor(_quantityType, _phaseType, _phaseNo);
                    else
                        _customColor = this.Model.ColorScheme.GetColor(_phaseNo, this.HarmonicNumber);
                }
                return (Color)_customColor;
            }

            set
            {
                _customColor = value;

                // Raising the added event again for a node that is already checked is how views
                // learn the color changed; unchecked nodes notify nothing.
                if (this.IsChecked)
                {
                    this.Model.OnNodeAddedToCheckedList(new DataNodeEventArgs(this)); // Trigger change notification. This way views can be updated dynamically.
                }
            }
        }

        /// <summary>
        /// Becomes Yes when a user adjusts the displayed color of this node series.
        /// Becomes No when the node is checked->unchecked, or new file is opened.
        /// </summary>
        public Boolean IsDisplayColorCustom
        {
            get { return _customColor.HasValue; }
        }
        #endregion

        public List<DataNode> GetDataNodes()
        {
            List<DataNode> nodes = new List<DataNode>();
            // Returns a copy, so the caller can change the tree while looping over the result.
            foreach(DataNode node in this._dataNodes)
            {
                nodes.Add(node);
            }
            return nodes;
        }

        public List<DataNode> GetDataNodes(DataNodeType dataNodeType)
        {
            List<DataNode> nodes = new List<DataNode>();
            foreach (DataNode node in this._dataNodes)
            {
                // Any overlap of flags counts, so a combined type mask matches children of any of
                // its types.
                if ((node.DataNodeType & dataNodeType) > 0)
                {
                    nodes.Add(node);
                }
            }
            return nodes;
        }

        public void AddNodes(IEnumerable<DataNode> dataNodes)
        {
            foreach (DataNode dataNode in dataNodes)
            {
                // Each node goes through AddNode, which moves it away from any previous parent.
                AddNode(dataNode);
            }
        }

        internal DataNode GetParentNode(DataNodeType dataNodeType)
        {
            DataNode node = this;

            while (node != null)
            {
                // Checks this node first and then each ancestor, matching on any shared flag bit.
                if ((node.DataNodeType & dataNodeType) > 0)
                {
                    return node;
                }
                else
                {
                    node = node.Parent;
                }
            }
            return null;
        }

        internal DataNode InsertAfter(DataNodeType nodeType, object actualData)
        {
            DataNode newNode = new DataNode(nodeType, actualData);
            // The node must have a parent; the new sibling goes right after it and later siblings'
            // Index values move up by one.
            this.Parent.DataNodes.Insert(this.Index+1, newNode);
            return newNode;
        }

        #region Helper classes
        /// <summary>
        /// Keeps each child's _parent and Index in step with its position and reports inserts and
        /// removals to the owner's model.
        /// </summary>
        private class NodeCollection : Collection<DataNode>
        {
            private readonly DataNode _owner;

            public NodeCollection(DataNode owner)
            {
                this._owner = owner;
            }

            protected override void ClearItems()
            {
                // Removes from the end so every child passes through RemoveItem and its
                // notification, and no later Index needs shifting.
                while (Count != 0)
                    RemoveAt(Count - 1);
            }

            protected override void InsertItem(int index, DataNode item)
            {
                if (item == null)
                    throw new ArgumentNullException("item");

                // Adding a node that is already a child of this owner does nothing, so duplicates
                // cannot occur.
                if (item.Parent != _owner)
                {
                    // A node that belongs to another parent is detached there first, which resets
                    // its Index before it is set again here.
                    item.Parent?.DataNodes.Remove(item);
                    item._parent = _owner;
                    item.Index = index;

                    // Children from the insert position onward shift up: for A(0), B(1), inserting
                    // C at 1 gives C Index 1 and raises B to 2.
                    for (int i = index; i < Count; i++)
                    {
                        this[i].Index++;
                    }

                    base.InsertItem(index, item);
                    // The model is told only after the item is really in the list.
                    this._owner.Model?.OnNodeInserted(this._owner, index, item);
                }
            }

            protected override void RemoveItem(int index)
            {
                DataNode item = this[index];
                // The parent link and Index are cleared before the item leaves the list.
                item._parent = null;
                item.Index = -1;

                // Later children shift down: removing A from A(0), B(1), C(2) leaves B at 0 and C
                // at 1.
                for (int i = index + 1; i < Count; i++)
                {
                    this[i].Index--;
                }

                base.RemoveItem(index);
                this._owner.Model?.OnNodeRemoved(this._owner, index, item);
            }

            protected override void SetItem(int index, DataNode item)
            {
                if (item == null)
                    throw new ArgumentNullException("item");

                // The old occupant goes first, then the new item is inserted.
                RemoveAt(index);
                if (item.Parent == _owner)
                {
                    // An item that already sat in this collection is taken out of its old slot so
                    // it is not listed twice; for A, B, C, setting slot 0 to C removes A, then C,
                    // and inserts C at min(0, 1) = 0, giving C, B.
                    RemoveAt(item.Index);
                    index = Math.Min(index, Count);
                }
                InsertItem(index, item);
            }
        }

        public class NodeRow
        {
            /// <summary>
            /// The float array starts as null until a caller assigns it.
            /// </summary>
            public float[] data;

            public NodeRow()
            {
            }
        }

        public class NodeTable : Collection<NodeRow>
        {
            public NodeTable()
            {
            }
        }
        #endregion
    }
}
