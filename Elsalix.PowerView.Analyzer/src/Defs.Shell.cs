/*
 * Shared shell definitions. They include the menu group kinds and the per-document toolbar map
 * keyed by them, and the DataChanged event contract with the ChangedDataImpact flags that say what
 * must be refreshed. They also include small interfaces for version notices, icons, instrument
 * downloads, toolbars and RSS data.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer
{
    public enum MenuGroupType
    {
        None,
        Edit,
        Action,
        Chart
    }

    /// <summary>
    /// The toolbar a document builds for each of its menu groups.
    /// </summary>
    public class MenuGroupList : Dictionary<MenuGroupType, ToolStrip>
    {
    }

    public interface ISupportDataChanged
    {
        event EventHandler<DataChangedEventArgs> DataChanged;
    }

    /// <summary>
    /// Flags may be combined, so each new member needs a distinct power of two.
    /// </summary>
    [Flags]
    public enum ChangedDataImpact
    {
        /// <summary>
        /// Impacts are combined with | and tested with &amp;. For example, MustRefreshChart |
        /// MustInvalidateActiveView is 160; 160 &amp; MustRefreshChart is non-zero, while 160 &amp;
        /// MustReopenRecord is 0.
        /// </summary>
        None = 0,
        MustRefreshDataExplorer = 1,
        MustRefreshDynamicViews = 2,
        MustRefreshStaticViews = 4,
        MustRefreshDataCache = 8,

        MustUpdateChartProperties = 16,
        MustRefreshChart = 32,
        MustToggleChartState = 64,
        MustInvalidateActiveView = 128,

        MustReopenRecord = 256,
        MustHideEmptyViews = 512,
        MustRecalculateEN50160 = 1024,
        MustRefreshEnvironment = 2048
    }

    interface INewVersionAvailableNotifier
    {
        void Notify(Elsalix.Updater.IVersionInfo versionInfo);
    }

    public enum WindowTypeEnum
    {
        Warning,
        Info
    }

    public interface ISystemIconProvider
    {
        System.Drawing.Image GetIcon();
    }

    public interface IInstrumentInterfaceForm
    {
        event EventHandler<PQ.PQDataEventArgs> RecordsDownloaded;
    }

    internal interface IKnownInstrumentBuilder
    {
        RemoteConnection.KnownInstrument From(PQ.PQInstrument pqInstrument);
    }

    public interface IUpdateProcessor
    {
        void StartUpdateProcess();
    }

    interface IRssDataLoader
    {
        System.Xml.Linq.XDocument GetData();
    }

    interface IRssParser
    {
        Common.Rss.RssChannel GetRss();
    }
}

namespace Elsalix.PowerView.Analyzer.Views
{
    public interface IToolbarManager
    {
        /// <summary>
        /// Receives the toolbars of a document's menu groups. PrepareMainMenuItems fills a main
        /// menu item collection for one group.
        /// </summary>
        void Update( MenuGroupList menuGroups );

        void PrepareMainMenuItems( MenuGroupType menuGroupType, ToolStripItemCollection items );
    }
}
