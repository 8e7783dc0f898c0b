using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.ModelCommands.NodeCommand;
using Elsalix.PowerView.Presentation.NodeGrouping;
using Elsalix.PowerView.Presentation.Properties;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Elsalix.PowerView.Presentation.ModelCommands;
using System.Resources;
using System.IO;

namespace Elsalix.PowerView.Presentation
{
  /// <summary> Datamodel class for showing PQData collected on measuring instrument
  /// as tree of nodes.
  /// </summary>
  public class PresentationModel : TreeModel.TreeModel, IDisposable
  {
  	#region Constructors
  	
  	readonly bool _showSystemAlarms;

    /// <summary> Number of intervals above which a warning is given.
    /// </summary>
    public const int WarningIntervalSize = 20000;
  	
  	/// <summary> Constructor.
		/// </summary>
		/// <param name="pqData">PQData to be held in this data model</param>
		/// <param name="showSystemAlarms"></param>
		public PresentationModel(PQData pqData, bool showSystemAlarms) : this(pqData, RecordGroupCriteria.Site, showSystemAlarms) {}
  
  	/// <summary> Constructor.
		/// </summary>
		/// <param name="pqData">PQData to be held in this data model</param>
		/// <param name="recGroupCriteria"></param>
		/// <param name="showSystemAlarms"></param>
		public PresentationModel(PQData pqData, RecordGroupCriteria recGroupCriteria, bool showSystemAlarms)
		  : base( DataNodeType.Root, pqData )
		{
		  _showSystemAlarms = showSystemAlarms;
		  _recordGroupCriteria = recGroupCriteria;
		  PQData = pqData ?? new PQData();
		}
  
  	/// <summary> default constructor.
		/// </summary>
		public PresentationModel() : this( null, false ) {}
		#endregion Constructors

		#region Properties
		#region Model Options
		////////////////////////////////////////////////////////////////////////////////
		private class ModelOptions
		{
		  private bool displayTabularDataNode;
		  private bool displayPhaseDiagramNode;
		  
		  public bool DisplayTabularDataNode {
		  	get { return displayTabularDataNode; }
		  	set { displayTabularDataNode = value; }
		  }
		  
		  public bool DisplayPhaseDiagramNode {
		  	get { return displayPhaseDiagramNode; }
		  	set { displayPhaseDiagramNode = value; }
		  }
		}

		////////////////////////////////////////////////////////////////////////////////
		readonly ModelOptions _modelOptions = new ModelOptions();
		#endregion

		#region Visualization Properties
		private bool _showSystemSignallingEvents = true;
    ///<summary>
    ///  Gets or sets a value indicating whether [show system signalling events].
    ///  </summary>
    ///<value>
    ///  <c>true</c> if [show system signalling events]; otherwise, <c>false</c>.
    ///  </value>
    public bool ShowSystemSignallingEvents
    {
      get { return _showSystemSignallingEvents; }
      set
      {
        if (value != _showSystemSignallingEvents)
        {
          _showSystemSignallingEvents = value;
          foreach (var node in GetAllRecordNodes())
            ChangeSystemSignallingEventsVisibility(node, value);
        }
      }
    }
    
    private bool _showSystemEvents = true;

    ///<summary>
    ///  Gets or sets a value indicating whether [show system events].
    ///  </summary>
    ///<value>
    ///  <c>true</c> if [show system events]; otherwise, <c>false</c>.
    ///  </value>
    public bool ShowSystemEvents
    {
      get { return _showSystemEvents; }
      set
      {
        if (value != _showSystemEvents)
        {
          _showSystemEvents = value;
          foreach (var node in GetAllRecordNodes())
            ChangeSystemAlarmsVisibility(node, value);
        }
      }
    }

    /// <summary>
    ///  Gets or sets a value indicating whether [show system channels]. contains channels not selected for view.
    ///  </summary>
    ///<value>
    ///  <c>true</c> if [show system channels]; otherwise, <c>false</c>.
    ///  </value>
    private bool _showSystemChannels = true;

    public bool ShowSystemChannels
    {
      get { return _showSystemChannels; }
      set
      {
        if (value != _showSystemChannels)
        {
          _showSystemChannels = value;
          ChangeSystemChannelsVisibility(value);
        }
      }
    }

    /// <summary> Gets all record nodes in a tree model (typically 0..1 record levels deeper
    /// from site/subsite).
		/// </summary>
		/// <returns>IEnumerable with DataNodes</returns>
		public IEnumerable<DataNode> GetAllRecordNodes()
		{
		  // Walks the tree depth first without recursion. A record node is yielded but never
		  // descended into, so nodes below records are skipped; when a branch ends the walk climbs
		  // parents until one has a next sibling, stopping at Root's children.
		  DataNode node = Root;
			if (node == null || node.HasChildren == false) yield break;
      //move to first child
		  while(node != null)
      {
        if (node.DataNodeType.IsNodeTypeRecord())
        {
          yield return node;  //recordNode
          //move to next sibling subnode; if none then move to parent.NextNode, iteratively up till no more nodes available
          while (node.NextNode == null && node.Parent != Root) 
            node = node.Parent;
		      node = node.NextNode;
          continue;
        }
		    if (node.HasChildren == false)
		    {
		      while (node.NextNode == null && node.Parent != Root) 
            node = node.Parent;
		      node = node.NextNode;
          continue;
		    }
		    // Neither a record nor a leaf, so the walk descends into the first child, e.g. from a
		    // site into its first sub-site.
		    node = node.DataNodes[0];
		  }
		}
  	
    private void ChangeSystemChannelsVisibility(bool visible)
    {
      GroupOptions = GetGroupOptionsFromVisibility(visible);
    }

    /// <summary>
    /// Gets the system and custom channels visibility group options.
    /// </summary>
    /// <param name="visible">if set to <c>true</c> [visible].</param>
    /// <returns></returns>
    public static GroupOptions GetGroupOptionsFromVisibility(bool visible)
    {
      return visible ? GroupOptions.GroupSystemAndCustomChannels : GroupOptions.GroupOnlyCustomChannels;
    }

    ////////////////////////////////////////////////////////////////////////////
    private void ChangeInrushVisibility(DataNode recordNode)
    {
      var pqDataSingleRecord = recordNode.ActualData as PQDataSingleRecord;
      var pqRecord = pqDataSingleRecord.PQRecord;
      if (pqRecord.PQInrushList.Count <= 0) return;
      
      // Event-table records never receive an inrush or RVC group, because their node already
      // stands for the event list.
      if (recordNode.GetChildNodeByContents(DataNodeType.InrushGroup) == null 
          && recordNode.DataNodeType != DataNodeType.RecordEventTable)
        recordNode.AddNode(DataNodeType.InrushGroup, pqDataSingleRecord);
    }
    
		////////////////////////////////////////////////////////////////////////////////
    private void ChangeSystemAlarmsVisibility(DataNode recordNode)
    {
      var pqDataSingleRecord = recordNode.ActualData as PQDataSingleRecord;
      if (!string.IsNullOrEmpty(pqDataSingleRecord.PQRecordProperties.SystemAlarmsContent))
      {
      	// The system alarms group is added only once per record and only when the model was built
      	// with showSystemAlarms.
      	if (recordNode.GetChildNodeByContents(DataNodeType.SystemAlarmsGroup) == null && _showSystemAlarms)
          recordNode.AddNode(DataNodeType.SystemAlarmsGroup, pqDataSingleRecord);
      }
      if (pqDataSingleRecord.PQRecord.PQSystemAlarms.StartingConditions != null
      	&& _showSystemAlarms)
      	recordNode.AddNode(DataNodeType.SystemAdvancedAlarmsGroup, pqDataSingleRecord);
    }
    
    ////////////////////////////////////////////////////////////////////////////////
    private void ChangeSystemRvcEventsVisibility(DataNode recordNode)
    {
      var pqDataSingleRecord = recordNode.ActualData as PQDataSingleRecord;
      var pqRecord = pqDataSingleRecord.PQRecord;
      if (!(pqRecord.PQRvcGroups.Count > 0)) return;
      if (recordNode.GetChildNodeByContents(DataNodeType.RvcEventsGroup) == null
          && recordNode.DataNodeType != DataNodeType.RecordEventTable)
        recordNode.AddNode(DataNodeType.RvcEventsGroup, pqDataSingleRecord);
    }

    ////////////////////////////////////////////////////////////////////////////////
    private static void ChangeSystemSignallingEventsVisibility(DataNode recordNode, bool visible)
    {
      var pqDataSingleRecord = recordNode.ActualData as PQDataSingleRecord;
      if (pqDataSingleRecord.PQRecord.PQSignallingEventGroups.Count > 0)
      {
        // Reuses an existing SignallingEventsGroup; an event-table record holds the events
        // directly, so the record node itself serves as the group.
        var node = recordNode.GetChildNodeByContents(DataNodeType.SignallingEventsGroup); //get existing node or....
        List<DataNode> oldNodes = new List<DataNode>();
        if (node == null)
        {
          if (recordNode.DataNodeType == DataNodeType.RecordEventTable)
            node = recordNode;
          else
            node = recordNode.AddNode(DataNodeType.SignallingEventsGroup, pqDataSingleRecord);
        }
        //...create new node if does not exist and attach to parent if missing (for site records)
        if (node?.Parent != null)
        {
          // The current children are captured before new ones are added and removed afterwards, so
          // rebuilding never leaves duplicates and the group is not left empty in between.
          oldNodes = new List<DataNode>(node.GetAllChildren().Where(n => n.DataNodeType == DataNodeType.SignallingEvent));
        }
        else {
          if (recordNode.DataNodeType == DataNodeType.RecordEventTable)
            node = recordNode;
          else
            node = recordNode.AddNode(DataNodeType.SignallingEventsGroup, pqDataSingleRecord); 
        }
        //recreate child nodes to prevent duplication
        foreach (var evnt in pqDataSingleRecord.PQRecord.PQSignallingEventGroups)
        {
          // When hidden, the old children are still removed and none added, leaving an empty group
          // node.
          if (visible)
            node.AddNode(DataNodeType.SignallingEvent, evnt);
        }
        foreach (var oldNode in oldNodes)
        {
          node.DataNodes.Remove(oldNode);
        }
      }
    }

    ////////////////////////////////////////////////////////////////////////////////
    private static void ChangeSystemAlarmsVisibility(DataNode recordNode, bool visible)
    {
      var pqDataSingleRecord = recordNode.ActualData as PQDataSingleRecord;
      if (pqDataSingleRecord.PQRecord.PQEventGroups.Count > 0)
      {
        var node = recordNode.GetChildNodeByContents(DataNodeType.VoltageEventsGroup); //get existing node or....
        List<DataNode> oldNodes = new List<DataNode>();
        if (node == null)
        {
          if (recordNode.DataNodeType == DataNodeType.RecordEventTable)
            node = recordNode;
          else
            node = recordNode.AddNode(DataNodeType.VoltageEventsGroup, pqDataSingleRecord);
        }
        //...create new node if does not exist and attach to parent if missing (for site records)
        if (node?.Parent != null) {
          oldNodes = new List<DataNode>(node.GetAllChildren().Where(n => n.DataNodeType == DataNodeType.VoltageEvent));
        }
        else {
          if (recordNode.DataNodeType == DataNodeType.RecordEventTable)
            node = recordNode;
          else
            node = recordNode.AddNode(DataNodeType.VoltageEventsGroup, pqDataSingleRecord); 
        }
        //recreate child nodes to prevent duplication
        if(pqDataSingleRecord.PQRecordProperties.ActualInstrumentUsed.Family != Family.M2192)
        foreach (var evnt in pqDataSingleRecord.PQRecord.PQEventGroups)
        {
          // System events are dropped when hidden; other events are always shown. Records from the
          // M2192 family get no event children at all, but old ones are still removed.
          if (visible || !evnt.IsEventTypeSystem )
            node.AddNode(DataNodeType.VoltageEvent, evnt);
        }
        foreach (var oldNode in oldNodes)
        {
          node.DataNodes.Remove(oldNode);
        }
      }
    }
  	
    ////////////////////////////////////////////////////////////////////////////////
    private static void ChangeTransientVisibility(DataNode recordNode)
    {
      var pqDataSingleRecord = recordNode.ActualData as PQDataSingleRecord;
      if (recordNode.GetChildNodeByContents(DataNodeType.TransientGroup) == null
          && pqDataSingleRecord.PQRecord.PQTransients.Count > 0)
        recordNode.AddNode(DataNodeType.TransientGroup, pqDataSingleRecord);
    }

    ////////////////////////////////////////////////////////////////////////////////
    private static void ChangeAlarmsVisibility(DataNode recordNode)
    {
      var pqDataSingleRecord = recordNode.ActualData as PQDataSingleRecord;
      if (recordNode.GetChildNodeByContents(DataNodeType.AlarmsGroup) == null 
          && pqDataSingleRecord.PQRecord.PQAlarms.Count > 0)
        recordNode.AddNode(DataNodeType.AlarmsGroup, pqDataSingleRecord);
    }

  	/// <summary>
  	/// 	records grouping enumeration, also representing existing level of grouping
  	/// </summary>
		////////////////////////////////////////////////////////////////////////////////
		public enum RecordGroupCriteria
		{
		  /// <summary> Value denoting undefined grouping
		  /// </summary>
		  Undefined,
		  
		  /// <summary> Value denoting grouping by site,subsite,record
		  /// </summary>
		  Site,
		  
		  /// <summary> Value denoting grouping by instrument,record
		  /// </summary>
		  Instrument,
		}
		
		#region events
		////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// 	Occurs when [record properties changed].
		/// 	<remarks>
		/// 	Has to be subscribed by rvc editor dialog etc...
		/// 	- other than Model data changed, nodes content changed, structure changed, end up in their respective DataNodeEventArgs.
		/// 	</remarks>
		/// </summary>
		public event EventHandler< DataNodeEventArgs > RecordPropertiesChanged;

		////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// 	Called when [record properties changed].
		/// </summary>
		/// <param name="e">
		/// 	The <see cref="System.EventArgs"/> instance that contains the event data.
		/// </param>
		protected virtual void OnRecordPropertiesChanged(DataNodeEventArgs e)
		{
		  if (RecordPropertiesChanged != null)
		  	RecordPropertiesChanged(this, e);
		}

    /// <summary>
    /// Occurs when [data change].
    /// <remarks>
    ///   No need to subscribe! It passes through the model as a bubble, and allows PresentationController to automat-
    ///   ically update associated PowerView controls that display properties/graph from the modified Record:
    ///   -listbox item
    ///   -text property control
    ///   -grid etc....
    /// </remarks>
    /// <remarks>
    /// Expelled from Model, results from displaying presentationModel events in the
    ///   powerview screen
    ///   - rest see
    ///     DataNodeEventArgs
    /// </remarks>
    /// </summary>
    public event EventHandler<DataNodeEventArgs> RecordDataChanged;
		////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// 	Called when [record data changed].
		/// 	Even simple change of quantity name (channel caption) is a record data change
		/// </summary>
    /// <param name="e">
    ///   The <see cref="System.EventArgs"/> instance that contains the event data.
    /// </param>
    protected virtual void OnRecordDataChanged(DataNodeEventArgs e)
		{
      // While suspended, each change is collapsed to its record node, so ten changes to channels
      // of one record give a single event on resume.
      if (_suspendRecordDataChangedEvent)
      {
        var recordNode = e.DataNode.GetParentRecordNode();
        if (recordNode != null && _recordDataChangedEventPendingRecordNodes != null)
        {
          _recordDataChangedEventPendingRecordNodes[recordNode] = true;
        }
        return;
      }
      
		  if (RecordDataChanged != null)
		    RecordDataChanged(this, e);
		}
    
    private bool _suspendRecordDataChangedEvent;
    private Dictionary<DataNode, bool> _recordDataChangedEventPendingRecordNodes;

    public void SuspendRecordDataChangedEvent(bool suspend)
    {
      if (suspend && !_suspendRecordDataChangedEvent)
      {
         // The pending set is created only on the transition into suspension, so nested suspend
         // calls keep the nodes already collected.
         _recordDataChangedEventPendingRecordNodes = new Dictionary<DataNode, bool>();
      }
      _suspendRecordDataChangedEvent = suspend;
      
      // On resume every pending record node is raised once. The dictionary is not cleared here; it
      // is replaced at the next suspend.
      if (!suspend && _recordDataChangedEventPendingRecordNodes != null)
      {
        foreach (var node in _recordDataChangedEventPendingRecordNodes.Keys)
        {
          OnRecordDataChanged(new DataNodeEventArgs(node));
        }
      }
    }

    /// <summary>
    /// Occurs when [file name changed].
    /// </summary>
    public event EventHandler FileNameChanged;

    /// <summary>
    /// Called when [file name changed].
    /// </summary>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected virtual void OnFileNameChanged(EventArgs e)
    {
      if (FileNameChanged != null)
        FileNameChanged(this, e);
    }

    [Description("Raised when ViewSnapshotAdded.")]
    public event EventHandler<PQDataSingleRecord.ViewSnapshotEventArgs> ViewSnapshotAdded;

    [DebuggerStepThrough]
    protected virtual void OnViewSnapshotAdded(PQDataSingleRecord.ViewSnapshotEventArgs e)
    {
      if (ViewSnapshotAdded != null)
      {
        ViewSnapshotAdded(this, e);
      }
    }

    [Description("Raised when ViewSnapshotRemoved.")]
    public event EventHandler<PQDataSingleRecord.ViewSnapshotEventArgs> ViewSnapshotRemoved;

    [DebuggerStepThrough]
    protected virtual void OnViewSnapshotRemoved(PQDataSingleRecord.ViewSnapshotEventArgs e)
    {
      if (ViewSnapshotRemoved != null)
      {
        ViewSnapshotRemoved(this, e);
      }
    }

    /// <summary>
    /// Occurs when [file structure changed].
    /// </summary>
    public event EventHandler FileContentsChanged;

    /// <summary>
    /// Called when [file structure changed].
    /// </summary>
    protected virtual void OnFileContentsChanged()
    {
      if (FileContentsChanged != null)
        FileContentsChanged(this, EventArgs.Empty);
    }


    [Description("Raised when multiple intervals cache is being accessed.")]
    public event EventHandler<MultipleIntervalsEventArgs> MultipleIntervalsRequested;
    
    [DebuggerStepThrough]
    internal virtual void OnMultipleIntervalsRequested(MultipleIntervalsEventArgs e)
    {
      if (MultipleIntervalsRequested != null)
      {
        MultipleIntervalsRequested(this, e);
      }
    }
		#endregion events
		
		void pqData_FileNameChanged(object sender, EventArgs e)
    {
      OnFileNameChanged(e);
    }

    /// <summary>
    /// Determines whether [is data node cut] [the specified data node].
    /// </summary>
    /// <param name="dataNode">The data node.</param>
    /// <returns>
    ///   <c>true</c> if [is data node cut] [the specified data node]; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsNodeCut(DataNode dataNode)
    {
      return _dataNodeCopyMode == CopyMode.Cut && dataNodeClipboard.Contains(dataNode);
    }


    /// <summary>
    /// Gets or sets a value indicating whether [file should be saved].
    /// </summary>
    /// <value>
    /// <c>true</c> if [file should be saved]; otherwise, <c>false</c>.
    /// </value>
    public bool FileShouldBeSaved
    {
      get;
      set;
    }

    private void NotifyFileContentsChanged()
		{
      FileShouldBeSaved = true;
      OnFileContentsChanged();
    }

    private void pqData_RecordPropertiesChanged(object sender, PQDataChangedEventArgs e)
    {
      // The file is marked dirty even when the handler is suspended; only the tree update below is
      // skipped.
      NotifyFileContentsChanged();
      if (suspendRecordPropertiesHandler)
	      return;
      
		  Log.DebugWriteLine(this, "pqData_RecordPropertiesChanged, actual data=", ((object)e.ChangedObject).ToString(), ", e.DataNode=", (e.PropertyName));
      var dataNode = FindNodeByActualData(e.ChangedObject);
      if (dataNode == null)
        return;
      // A changed site or sub-site moves the record node under the matching node; if the sub-site
      // has no node, the record goes under the site, and if the site has none, under Root.
      if (e.PropertyName == "ActualSiteUsed"
          || e.PropertyName == "ActualSubSiteUsed")
      {
        var props = ((PQDataSingleRecord)dataNode.ActualData).PQRecordProperties;
        var siteNode = Get1stLevelNodeByContents(props.ActualSiteUsed);
        if (props.ActualSubSiteUsed != null)
        {
          DataNode subSiteNode = siteNode.GetChildNodeByContents(props.ActualSubSiteUsed);
          if (subSiteNode != null)
            siteNode = subSiteNode;
        }
        dataNode.Parent = siteNode;
      }
      OnRecordPropertiesChanged(new DataNodeEventArgs(dataNode));
    }

    private void pqData_RecordDataChanged(object sender, PQDataChangedEventArgs e)
    {
      NotifyFileContentsChanged();
      DataNode dataNode = FindNodeByActualData(e.ChangedObject as PQDataSingleRecord);
      
      switch (e.PropertyName)
      {
        case "PQTimeAxis": 
          //clear its dependent time data nodes caches
          dataNode.DataNodeView.TimeData.InvalidateCache();
          break;
        case "ChannelsData":
          //clear caches of all dependent nodes (cumbersome, they can become affected only by a channel removal)
          dataNode.DataNodeView.InvalidateCache();
          break;
      }
      OnRecordDataChanged(new DataNodeEventArgs(dataNode));
    }

    private void pqData_DataAdded(object sender, PQDataChangedEventArgs e)
    {
      NotifyFileContentsChanged();
      var pqSite = e.ChangedObject as PQSite;
      if (pqSite != null)
      {
        Log.DebugWriteLine(this, "DataAdded, site");
        AddSiteNode(pqSite);
      }
      else
      {
        var pqSubSite = e.ChangedObject as PQSubSite;
        if (pqSubSite != null)
        {
          Log.DebugWriteLine(this, "DataAdded, site");
          AddSubSiteNode(pqSubSite);
        }
        else
        {
          var pqInstrument = e.ChangedObject as PQInstrument;
          if (pqInstrument != null)
          {
            Log.DebugWriteLine(this, "DataAdded, instrument");
            AddInstrumentNode(pqInstrument);
          }
        }
      }
    }

    private void pqData_RecordAdded(object sender, PQDataListChangedEventArgs e)
    {
      Log.DebugWriteLine(this, "RecordAdded");

      NotifyFileContentsChanged();
			PQDataSingleRecord pqDataSingleRecord = (PQDataSingleRecord)e.ChangedObject;
			PQDataManager.LocalizeRecord(pqDataSingleRecord);
      var recNode = AddSingleRecordToTree(pqDataSingleRecord, e.Index);
			Group(recNode);
    }

    private void pqData_RecordRemoved(object sender, PQDataListChangedEventArgs e)
    {
      NotifyFileContentsChanged();
      Log.DebugWriteLine(this, "RecordRemoved");
      RemoveSingleItemFromTree(e.ChangedObject);
    }

    private void pqData_DataRemoved(object sender, PQDataChangedEventArgs e)
    {
      NotifyFileContentsChanged();
      Log.DebugWriteLine(this, "DataRemoved");
      RemoveSingleItemFromTree(e.ChangedObject);
    }

    ///<summary>
    /// Removes data from the tree...
    ///</summary>
    ///<param name="data"></param>
    private void RemoveSingleItemFromTree(object data)
    {
      var node = FindNodeByActualData(data);
      if (node == null)
        return;
      var parentNode = node.Parent;
      parentNode.DataNodes.Remove(node);
    }

    private void CreateDataModel()
    {
      if (Root.HasChildren)
        Root.ClearChildNodes();

      if (_pqData == null) return;
      
      PQDataManager.LocalizePQData(_pqData);
      
      if (_recordGroupCriteria == RecordGroupCriteria.Site)
      {
        foreach (var site in PQDataManager.GetSites())
        {
           AddSiteNode(site);
        }
      }
      else
      {
        foreach (var instrument in PQDataManager.GetInstruments())
        {
           AddInstrumentNode(instrument);
        }
      }
      foreach (var record in PQDataManager.GetRecords())
      {
				AddSingleRecordToTreeX(record);
      }
		}
		
		public void CreateDataModelOrdered()
		{
      if (Root.HasChildren)
				Root.ClearChildNodes();
      
      if (_pqData == null) return;
      
      if (_recordGroupCriteria == RecordGroupCriteria.Site)
      {
        foreach (var site in PQDataManager.GetSites())
        {
           AddSiteNode(site);
        }
      }
      else
      {
        foreach (var instrument in PQDataManager.GetInstruments())
        {
           AddInstrumentNode(instrument);
        }
      }
      // Records are added in start-time order, so each parent lists its records chronologically
      // before grouping.
      foreach (var record in PQDataManager.GetRecords().OrderBy(x => x.PQRecordProperties.ActualStartTime))
      {
		    AddSingleRecordToTreeX(record);
      }
      Group(GroupCriteria);
		}

		//add new record in 1st level node
    private DataNode AddSingleRecordToTreeX(PQDataSingleRecord pqDataSingleRecord)
    {
      Log.DebugWriteLine(this, "AddSingleRecordToTreeX");
      DataNode parentNodeX1 = GetParentNodeByCriteria(pqDataSingleRecord, _recordGroupCriteria);
      var record = new DataNode(Localization.GetDataNodeType(pqDataSingleRecord.PQRecordProperties), pqDataSingleRecord);
      parentNodeX1.DataNodes.Add(record);
      CreateRecordChildNodes(record);
      
      return record;
    }

    private DataNode AddSingleRecordToTree(PQDataSingleRecord pqDataSingleRecord, int index)
    {
			Log.DebugWriteLine(this, "AddSingleRecordToTree");
			DataNode parentNode = GetParentNodeByCriteria(pqDataSingleRecord, _recordGroupCriteria);
      var record = new DataNode(Localization.GetDataNodeType(pqDataSingleRecord.PQRecordProperties), pqDataSingleRecord);
      // An index past the end is appended; an index equal to Count is accepted by Insert and also
      // appends.
      if (index > parentNode.DataNodes.Count)
        parentNode.DataNodes.Add(record);
      else
        parentNode.DataNodes.Insert(index, record);
      CreateRecordChildNodes(record);
      
      return record;
    }

		/// <summary>
		/// Recreates the all record child nodes.
		/// </summary>
		/// <param name="recNode">The rec node.</param>
    public void RecreateAllRecordChildNodes(DataNode recNode)
		{
			recNode.DataNodes.Clear();
			CreateRecordChildNodes(recNode);
			Group(recNode);  
		}

    private void CreateRecordChildNodes(DataNode singleRecordNode)
    {
      PQDataSingleRecord record = (PQDataSingleRecord)singleRecordNode.ActualData;
      // The default channel node type is LoggingData; inrush records use InrushData, and waveform,
      // fast-waveform and transient records override it per channel below.
      DataNodeType channelsNodeType = DataNodeType.LoggingData;
      if (record.PQRecordProperties.SubType == RecordSubType.Inrush
      	  || record.PQRecordProperties.SubType == RecordSubType.LiveInrush)
      {
        channelsNodeType = DataNodeType.InrushData;
      }
      // Channels, tabular, phase-diagram and snapshot nodes are created only when the record has
      // both channels and at least one interval; energy and event groups below are added
      // regardless.
      if (record.PQRecord.PQChannels.Count > 0 && record.PQRecordProperties.NumberOfIntervals > 0)
      {
        for (int i = 0; i < record.PQRecord.PQChannels.Count; i++)
        {
          PQChannel pqChannel = record.PQRecord.PQChannels[i];
          // A triggered waveform of one window is shown as a waveform record too (its node type says so).
          if (record.IsRecordWaveformSnapshot || singleRecordNode.DataNodeType == DataNodeType.RecordWaveform)
          {
            switch(pqChannel.QuantityInfo.QuantityType)
            {
              case QuantityType.Harmonic:
              case QuantityType.Thd:
              	channelsNodeType = DataNodeType.HarmonicsData;
                break;
              case QuantityType.InterHarmonic:
              case QuantityType.TotalInterharmonicsDistortion:
              	channelsNodeType = DataNodeType.InterHarmonicsData;
                break;
              default:
                channelsNodeType = DataNodeType.WaveformData;
                break;
            }
          }
          else if (record.IsRecordFastWaveform)
          {
            // A harmonic or interharmonic channel on a fast-waveform record is skipped; the
            // remaining channels and nodes are still created for that record.
            if (pqChannel.QuantityInfo.IsHarmonic)
            {
              // don't show harmonics on a selected fast-waveform
              continue;
            }
            if (pqChannel.QuantityInfo.IsInterharmonic)
            {
              // don't show interharmonics on a selected fast-waveform
              continue;
            }
            channelsNodeType = DataNodeType.LongWaveformData;
          }
          else if (record.IsRecordTransient)
          {
            channelsNodeType = DataNodeType.TransientData;
          }
          singleRecordNode.AddNode(channelsNodeType,
          	pqChannel, GroupCriteria.All, pqChannel.QuantityInfo.QuantityType,
            pqChannel.QuantityInfo.PhaseType, pqChannel.QuantityInfo.PhaseNumber);
        }

        if (_modelOptions.DisplayTabularDataNode)
          singleRecordNode.AddNode(DataNodeType.TabularData, record);
        if (_modelOptions.DisplayPhaseDiagramNode)
          singleRecordNode.AddNode(DataNodeType.PhaseDiagram, record);
        
        foreach (var snapshot in record.ViewSnaphots)
        	AddViewSnapshot(singleRecordNode, snapshot);
      }
      //energy data
      if (record.PQRecord.PQRecordEnergy != null)
        singleRecordNode.AddNode(DataNodeType.EnergyData, record);
      
      //Alarms and Transients
      ChangeSystemAlarmsVisibility(singleRecordNode, ShowSystemEvents);
      ChangeSystemSignallingEventsVisibility(singleRecordNode, ShowSystemSignallingEvents);
      ChangeSystemRvcEventsVisibility(singleRecordNode);
      ChangeAlarmsVisibility(singleRecordNode);
      ChangeTransientVisibility(singleRecordNode);
      ChangeInrushVisibility(singleRecordNode);
			// This overload adds the system alarm groups; the overload above with a bool builds
			// the voltage event group.
			ChangeSystemAlarmsVisibility(singleRecordNode);
    }

    ///////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// 	Gets the parent node by records date.
    /// 	1st node is date, 2nd is site, 3rd is record time
    /// 	existing 2nd level nodes are recognized by string content (generated string containing site name and unique number concatenation)
    /// </summary>
    /// <param name="record">
    /// 	The record.
    /// </param>
    /// <param name="_recordGroupCriteria"></param>
    /// <returns>
    /// 	Parent node...
    /// </returns>
    DataNode GetParentNodeByCriteria(PQDataSingleRecord record, RecordGroupCriteria _recordGroupCriteria)
    {
      PQRecordProperties properties = record.PQRecordProperties;
      switch (_recordGroupCriteria)
      {
        case RecordGroupCriteria.Site:
        {
          PQSite site = properties.ActualSiteUsed;
          if (site != null)
          {
            DataNode siteNode = Get1stLevelNodeByContents(site);
            if (properties.ActualSubSiteUsed != null)
            {
              DataNode subSiteNode = siteNode.GetChildNodeByContents(properties.ActualSubSiteUsed);
              if (subSiteNode != null)
              {
                siteNode = subSiteNode;
              }
            }
            return siteNode;
          }
          else
            return Root;
        }
        case RecordGroupCriteria.Instrument:
        {
          PQInstrument instrument = properties.ActualInstrumentUsed;
          if (instrument != null)
            return Get1stLevelNodeByContents(instrument);
          else
            return Root;
        }
        default:
          return Root;
      }
    }

    private void AddSiteNode(PQSite actualSiteUsed)
    {
      if (_recordGroupCriteria == RecordGroupCriteria.Site)
      {
	        // The site node is inserted at the site's position in PQSites, so the tree order
	        // follows the data order and not the insertion order.
	        int index = actualSiteUsed.ParentPQData.PQSites.IndexOf(actualSiteUsed);
	        DataNode node = new DataNode(DataNodeType.Site, actualSiteUsed);
	        DataNodes.Insert(index, node);
	        if (actualSiteUsed.IsUndefinedYet)
	        {
	          // Setting Text on a node can come back as a property change; suspending the handler
	          // keeps that rename from marking the file dirty twice or re-parenting nodes while
	          // the site is still being built.
	          SuspendRecordPropertiesHandler();
	          node.Text = Resources.SiteUnknown;
	          ResumeRecordPropertiesHandler();
	        }
	        foreach (var subSite in actualSiteUsed.PQSubSites)
	        {
	          node.AddNode(DataNodeType.SubSite, subSite);
	        }
      }
    }

    private void AddSubSiteNode(PQSubSite actualSubsiteUsed)
    {
      if (actualSubsiteUsed.ParentSite == null)
      {
        throw new ArgumentException("SubSite not assigned to a site, can not find a parent node");
      }
      PQSite site = actualSubsiteUsed.ParentSite;
      var siteNode = Get1stLevelNodeByContents(site);
      AddSubSiteNode(actualSubsiteUsed, siteNode);
    }
    
    static void AddSubSiteNode(PQSubSite actualSubsiteUsed, DataNode siteNode)
    {
      // add subsite at the end of current subsites
      siteNode.AddNode(DataNodeType.SubSite, actualSubsiteUsed);
    }

    bool suspendRecordPropertiesHandler;
    
    void ResumeRecordPropertiesHandler()
    {
      suspendRecordPropertiesHandler = false;
    }

    void SuspendRecordPropertiesHandler()
    {
      suspendRecordPropertiesHandler = true;
    }
    
    void AddInstrumentNode(PQInstrument actualInstUsed)
    {
      if (_recordGroupCriteria == RecordGroupCriteria.Instrument)
      {
        DataNode node = AddNode(DataNodeType.Instrument, actualInstUsed);
        if (actualInstUsed.IsUndefinedYet)
        {
          node.Text = Resources.InstrumentUnknown;
        }
      }
    }
    
    DataNode Get1stLevelNodeByContents(object nodeContents)
    {
      DataNode node = Find1stLevelNode(nodeContents);
      if (node == null)
      {
        node = Root;
      }
      return node;
    }

    /// <summary>
    ///  _pqData may be null only at startup when new <see cref="PresentationModel"/> (this) is created.
    /// </summary>
    private PQData _pqData;
    private PQDataManager _pqDataManager;

    /// <summary>
    /// Gets the name of the file.
    /// </summary>
    /// <value>
    /// The name of the file.
    /// </value>
    public string FileName
    {
      get 
      {
	  		if (_pqData != null && _pqData.FileName != null)
          return _pqData.FileName;
        else
          return null; 
      }
    }
    public PQDataManager PQDataManager
    {
      get
      {
        return _pqDataManager;
      }
    }
    RecordGroupCriteria _recordGroupCriteria;

    /// <summary> Model's underlying PQData
		/// </summary>
		public PQData PQData
		{
			get { return _pqData; }
			set
			{
			  bool wasNotEmpty = _pqData != null;
        // Handlers are detached from the old PQData before the field changes; detaching after
        // would unhook the new instance and leave the old one still raising events into this
        // model.
        this.DetachHandlers();
        _pqData = value;
        this.AttachHandlers();
        
        // The root node is replaced rather than cleared, so any DataNode held from before this
        // setter belongs to a tree the model no longer shows.
        _root = new DataNode(DataNodeType.Root, _pqData);
        _root.Model = this;
        _pqDataManager = new PQDataManager(_pqData);
				FileShouldBeSaved = false;
				CreateDataModel();
        // StructureChanged and regrouping are raised only when a previous PQData existed, so the
        // first assignment made by the constructor builds the tree without notifying listeners.
        if (wasNotEmpty)
        {
          OnStructureChanged(new TreePathEventArgs(new TreePath(_root)));
          Group(GroupCriteria);
        }
      }
		}
		#endregion Properties

		#region Data Handling

		void AttachHandlers()
    {
      Log.DebugWriteLine(this, "AttachHandlers");
      
      if (_pqData == null) return;

      _pqData.RecordAdded += pqData_RecordAdded;
	    _pqData.RecordRemoved += pqData_RecordRemoved;
      _pqData.DataAdded += pqData_DataAdded;
      _pqData.DataRemoved += pqData_DataRemoved;
      _pqData.RecordDataChanged += pqData_RecordDataChanged;
      _pqData.PropertiesChanged += pqData_RecordPropertiesChanged;
      _pqData.FileNameChanged += pqData_FileNameChanged;
      _pqData.ViewSnapshotInserted += pqData_ViewSnapshotInserted;
      _pqData.ViewSnapshotRemoved += pqData_ViewSnapshotRemoved;
    }

    void DetachHandlers()
    {
      Log.DebugWriteLine(this, "DetachHandlers");
      
      if (_pqData == null) return;

      _pqData.RecordAdded -= pqData_RecordAdded;
      _pqData.RecordRemoved -= pqData_RecordRemoved;
      _pqData.DataAdded -= pqData_DataAdded;
      _pqData.DataRemoved -= pqData_DataRemoved;
      _pqData.RecordDataChanged -= pqData_RecordDataChanged;
      _pqData.PropertiesChanged -= pqData_RecordPropertiesChanged;
      _pqData.FileNameChanged -= pqData_FileNameChanged;
      _pqData.ViewSnapshotInserted -= pqData_ViewSnapshotInserted;
      _pqData.ViewSnapshotRemoved -= pqData_ViewSnapshotRemoved;
    }

    private void pqData_ViewSnapshotRemoved(object sender, PQDataSingleRecord.ViewSnapshotEventArgs e)
    {
      NotifyFileContentsChanged();
      var snapshotNode = FindNodeByActualData(e.ViewSnapshot);
      snapshotNode.Parent.DataNodes.Remove(snapshotNode);
      OnViewSnapshotRemoved(e);
    }

    private void pqData_ViewSnapshotInserted(object sender, PQDataSingleRecord.ViewSnapshotEventArgs e)
    {
      NotifyFileContentsChanged();
      var recNode = FindNodeByActualData(e.ParentRecord);
      AddViewSnapshot(recNode, e.ViewSnapshot);
      OnViewSnapshotAdded(e);
    }

    /// <summary>
    /// Adds the view shapshot to parent node..
    /// </summary>
    /// <param name="recNode">The rec node.</param>
    /// <param name="snapshot">The snapshot.</param>
    private static void AddViewSnapshot(DataNode recNode, ViewSnapshot snapshot)
    {
      var snapshotsgroup = recNode.FindChildNode(node => node is ViewSnapshotsGroup);
      if (snapshotsgroup == null)
      {
        snapshotsgroup = new ViewSnapshotsGroup();
        // The snapshots group is always placed first among the record's children.
        recNode.DataNodes.Insert(0, snapshotsgroup);
      }
      var parentRec = recNode.ActualData as PQDataSingleRecord;
      var snapshotNode = new DataNode(DataNodeType.ViewSnapshot, snapshot);
      // The snapshot node takes the snapshot's index in ViewSnaphots, so the group mirrors the
      // record's list order; this needs nodes to be added in list order.
      snapshotsgroup.DataNodes.Insert(parentRec.ViewSnaphots.IndexOf(snapshot), snapshotNode);
    }

    #endregion Data Handling

    #region Dispose
    /// <summary>
		/// Dispose.
		/// </summary>
		public void Dispose()
		{
      if (_pqData == null) return;
      // Each record's binary folder is deleted in parallel; a failure on one folder is only
      // logged, so the rest of disposal still runs.
      Parallel.ForEach(_pqData.PQDataRecords, folder =>
                                                 {
                                                  try
                                                  {
                                                    if (Directory.Exists(folder.PQRecordProperties.BinaryFileFolder))
                                                    {
                                                      Directory.Delete(folder.PQRecordProperties.BinaryFileFolder, true);
                                                    }
                                                  }
                                                  catch 
                                                  {
                                                    Log.DebugWriteLine(this, "Unable to remove folder " + folder.PQRecordProperties.BinaryFileFolder);
                                                  }
                                                 });
      // Handlers are detached before PQData is disposed, so events raised during disposal do not
      // reach this model.
      DetachHandlers();
      _pqData.Dispose();
      _pqData = null;
      _root.ClearAllChildActualData();
		}
		#endregion

    /// <summary>
    /// Returns a string describing the model and its data.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      if (_pqData != null)
        return "PresentationModel, " + _pqData;
      return "PresentationModel, PQData = null";
    }

    #region ClipBoard
	/// <summary>
	/// The clipboard and its copy mode are static, so a copy in one model can be pasted into
	/// another, and IsNodeCut sees cuts made from any model.
	/// </summary>
	private static readonly List<DataNode> dataNodeClipboard = new List<DataNode>();

    /// <summary>
    /// Gets a value indicating whether [clipboard contains data].
    /// </summary>
    /// <value>
    /// 	<c>true</c> if [clipboard contains data]; otherwise, <c>false</c>.
    /// </value>
    public bool ClipboardContainsData
    {
      get
      {
        return dataNodeClipboard.Count > 0;
      }
    }

    #endregion ClipBoard

    /// <summary>
    /// Copies the nodes to the clipboard.
    /// </summary>
    /// <param name="list"></param>
    /// <param name="copyMode"></param>
    public void ClipboardCopy( IEnumerable<DataNode> list , CopyMode copyMode)
    {
      _dataNodeCopyMode = copyMode;
      dataNodeClipboard.Clear();
      foreach (var dataNode in list)
      {
        dataNodeClipboard.Add(dataNode);
      }
    }

    private static CopyMode _dataNodeCopyMode;

    /// <summary>
    /// Clipboards the paste to selected node (currently, in 1.06 supporting only m-m or r-r nodes
    /// </summary>
    /// <param name="commandManager">The command manager.</param>
    /// <param name="targetNode">The target node.</param>
    public void ClipboardPaste(ICommandManager commandManager, DataNode targetNode)
    {
      ICommand command;
      switch(_dataNodeCopyMode)
      {
        case CopyMode.Cut:
          command = new NodeMoveCommand(this, targetNode, dataNodeClipboard);
          break;
        case CopyMode.Copy:
          command = new NodeCopyCommand(this, targetNode, dataNodeClipboard);
          break;
        default:
          throw new NotSupportedException();
      }
      commandManager.Execute(command);
      // A cut is pasted only once; a copy stays on the clipboard for further pastes.
      if (_dataNodeCopyMode == CopyMode.Cut)
      {
        dataNodeClipboard.Clear();
      }
    }

    #endregion

    /// <summary>
    /// Gets or sets a value indicating whether [online mode].
    /// </summary>
    /// <value>
    /// <c>true</c> if [online mode]; otherwise, <c>false</c>.
    /// </value>
    public bool OnlineMode
    {
      get;
      set;
    }

    /// <summary>
    /// Gets the online model.
    /// </summary>
    /// <value>
    /// The online model.
    /// </value>
    public static PresentationModel OnlineModel
    {
      get
      {
        // Each read of this property creates a new empty model grouped by instrument, so callers
        // get a separate instance every time.
        return new PresentationModel(new PQData(), RecordGroupCriteria.Instrument, false) {OnlineMode = true};
      }
    }

    /// <summary>
    /// Gets or sets the actual record group criteria.
    /// </summary>
    /// <value>
    /// The actual record group criteria.
    /// </value>
    public RecordGroupCriteria ActualRecordGroupCriteria
    {
      get { return _recordGroupCriteria; }
      set
      {
        if (value != _recordGroupCriteria)
        {
          _recordGroupCriteria = value;
          // Reassigning the same PQData is how a grouping change takes effect: the setter rebuilds
          // the whole tree under the new criteria and clears FileShouldBeSaved.
          PQData = _pqData;
        }
      }
    }
    
    /// <summary>
    /// Adds the online record to instrument, if we have a group criteria instrument.
    /// </summary>
    /// <param name="pQDataSingleRecord">The p Q data single record.</param>
  	public void AddOnlineRecordToInstrument(PQDataSingleRecord pQDataSingleRecord)
    {
      PQData pqData = pQDataSingleRecord.ParentPQData;
      
      PQDataManager.LocalizeRecord(pQDataSingleRecord);
    
      // In online mode every record is assigned the first instrument, so PQInstruments must hold
      // at least one entry here.
      if(OnlineMode)
        pQDataSingleRecord.PQRecordProperties.ActualInstrumentUsed = PQData.PQInstruments[0];
      
      PQDataManager.AddRecord(pQDataSingleRecord);
      // The source PQData of the record is disposed after the record has been added to this
      // model's data.
      pqData.Dispose();
    }


    /// <summary>
    /// Gets the site nodes.
    /// </summary>
    /// <returns></returns>
    public IEnumerable<DataNode> GetSiteNodes()
    {
      if (HasChildren == false)
        yield break;
      
      foreach (var node in DataNodes)
      {
        if (node.DataNodeType.IsNodeTypeSite())
          yield return node;
      }
    }

    private DataNode GetAnySiteNode()
    {
      // An empty model gets a site created first; AddSite raises DataAdded, which builds the site
      // node that is then returned.
      if (HasChildren == false)
        PQDataManager.AddSite();
      return DataNodes.FirstOrDefault(dataNode => dataNode.DataNodeType.IsNodeTypeSite());
    }

    /// <summary>
    /// Determines whether drag drop destination is valid.
    /// </summary>
    /// <param name="singleDraggedNode">The single dragged node.</param>
    /// <param name="dropNode">The drop node.</param>
    /// <param name="dropDestinationBetweenTwoNodes">if set to <c>true</c> [drop destination between two nodes].</param>
    /// <returns></returns>
    public bool IsDragDropDestinationValid(DataNode singleDraggedNode, DataNode dropNode, bool dropDestinationBetweenTwoNodes)
    {
      // A site may only be dropped on empty space or between two top-level nodes.
      if (singleDraggedNode.DataNodeType.IsNodeTypeSite())
      {
        if (dropNode == null)
          return true;
        
        if (dropDestinationBetweenTwoNodes)
        {
          dropNode = dropNode.Parent;
          if (dropNode == Root)
            return true;
        }
        return false;
      }
      if (singleDraggedNode.DataNodeType.IsNodeTypeRecord() == false)
        return false;
      
      if (dropNode == null)
        return false;
      
      // Dropped onto a node, a record goes to a sub-site or a site without sub-sites; dropped
      // between nodes it must land beside another record.
      if (dropDestinationBetweenTwoNodes == false)
        return (dropNode.DataNodeType.IsNodeTypeSite() == true && dropNode.HasSubSiteChildren == false || dropNode.DataNodeType.IsNodeTypeSubSite() == true);
      else
        return dropNode.DataNodeType.IsNodeTypeRecord();
    }

    /// <summary>
    /// Copies the nodes to a new model.
    /// </summary>
    /// <param name="commandManager">The command manager.</param>
    /// <param name="dataNodes">The data nodes.</param>
    /// <returns></returns>
    public PresentationModel CopyNodesToANewModel(ICommandManager commandManager, List<DataNode> dataNodes)
    {
      ClipboardCopy(dataNodes, CopyMode.Copy);
      var model = new PresentationModel();

      DataNode destNode = null;
      
      // Only records need a site to land in; for other node types the copy command gets a null
      // destination.
      if(dataNodes[0].DataNodeType.IsNodeTypeRecord())
        destNode = model.GetAnySiteNode();

      commandManager.Execute(new RecordsCopyCommand(model, destNode, dataNodes));
      return model;
    }

    /// <summary>
    /// Finds the node by ID.
    /// </summary>
    /// <param name="id">The id.</param>
    /// <returns></returns>
    public DataNode FindNodeByID(string id)
    {
      // Only record nodes are searched, so IDs of sites, channels or snapshots are never found.
      return GetAllRecordNodes().FirstOrDefault(node => node.ID == id);
    }

    /// <summary>
    /// Clears all nodes and replaces the data with an empty PQData.
    /// </summary>
    public void ClearData()
    {
      Root.ClearChildNodes();
      PQData = new PQData();
    }

    /// <summary>
    /// Exports the record that holds the node to the target (the export menu item's call).
    /// </summary>
    public static void Export(DataNode dataNode, Export.ExportTarget target, bool flagsIncluded = false, bool globalInterruptsIncluded = false)
    {
      new Export.ExporterWrapper().Export(dataNode, target, flagsIncluded, globalInterruptsIncluded);
    }
  }
}
