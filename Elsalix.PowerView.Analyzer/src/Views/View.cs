using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
	/// <summary>
	/// Responsible for displaying data in some way.
	/// </summary>
	public abstract class View : IView, IViewSnapshotSource
	{
		#region IViewInfo Interface

		public class ClipboardNotSupported : IClipboardMenuProvider, IViewMenuProvider
		{
			/// <summary>
			/// A single shared instance serves every view, since both interfaces are implemented as
			/// no-ops with no state.
			/// </summary>
			private static readonly ClipboardNotSupported _default = new ClipboardNotSupported();

			public static IClipboardMenuProvider Default
			{
				get { return _default; }
			}
			#region IClipboardMenuProvider Members
			public bool SupportsClipboardMenu
			{
				get { return false; }
			}

			#endregion
			#region IViewMenuProvider Members

			public void AppendMenuItems(ToolStripItemCollection menu)
			{
			}
			public void AppendToolbarItems(ToolStripItemCollection toolbar)
			{
			}

			#endregion
		}

		public virtual IClipboardMenuProvider ClipboardMenuProvider
		{
			// The default is the shared no-op provider, never null, so a view without clipboard
			// support needs no override.
			get { return ClipboardNotSupported.Default; }
		}

		public virtual IViewMenuProvider GetMenuProvider(MenuGroupType menuType)
		{
			return ClipboardNotSupported.Default;
		}

		public virtual IViewMenuProvider GetTabContextMenu()
		{
			return ClipboardNotSupported.Default;
		}
		#endregion

		#region IView Members
		public abstract Control Control { get; }

		public abstract void SetSupportedGuiControl(Control control);
		public abstract bool IsDataSupported(DataNodeType dataNodeType);
		public abstract Control GetDefaultGuiControl();

		public abstract bool IsRecordSupported(IDataNodeView recordDataNode);
		public abstract bool ContainsData { get; }

		protected abstract void InitInternal();
		public abstract bool CanDisplayMultipleNodes { get; }
		public abstract void Update(IDataNodeView dataNode);

		public abstract string Name { get; }
		public abstract string Text { get; }
		public abstract int SortOrder { get; }
		public abstract int FocusPriority { get; }
		#endregion

		private IViewContainer _parentContainer;
        private bool _disposed;

		/// <summary>
		/// One wrapper exists from construction on, so SnapshotManager hands out the same non-null
		/// object before and after Init. Init only swaps the manager behind it.
		/// </summary>
		private readonly ViewSnapshotManagerWrapper _snapshotManager = new ViewSnapshotManagerWrapper();

		public IViewContainer ParentContainer
		{
			get { return _parentContainer; }
		}

		public virtual ICommandManager CommandManager
		{
			// This reads the container set by Init, so it throws NullReferenceException if used
			// before Init.
			get { return _parentContainer.CommandManager; }
		}

		/// <summary>
		/// No need to override this one if there are no additional data handling services
		/// for Save operation. For example if you can save any misc data with your 
		/// record.
		/// Default behaviour is not active since we don't have a business type
		/// that has no ViewInfo.
		/// </summary>
		public virtual IViewInfo ViewInfo
		{
			get { return EmptyViewInfo.Instance; }
		}

		/// <summary>
		/// No need to override this if you do not support Simple Reports.
		/// Simple reports are usually used to summarize the existing data into
		/// lists or tables that can be exported to other formats.
		/// </summary>
		public virtual IEnumerable<ISimpleReportComponent> SimpleReportComponents
		{
			get { return EnumerableHelper.Empty<ISimpleReportComponent>(); }
		}

		/// <summary>
		/// No need to override this if you do not support Rich Reports.
		/// </summary>
		public virtual IRichReportComponent RichReportComponent
		{
			// Null means the view takes no part in rich reports.
			get { return null; }
		}

		public void Init(IViewContainer parentContainer)
		{
			_parentContainer = parentContainer;

			// The snapshot manager is swapped before InitInternal runs, so InitInternal already
			// sees the container's manager. A null parentContainer throws here.
			_snapshotManager.SwapManager(_parentContainer.SnapshotManager);
			InitInternal();
		}

		#region Obsolete section

		/// <summary>
		/// This does nothing; set-up belongs in InitInternal, which Init(IViewContainer) calls.
		/// </summary>
		public virtual void Init()
		{
			// nothing to initialize
		}

        #endregion

        public virtual void Clear()
        {
        }
        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            // There is no finalizer here; this keeps the standard pattern for derived classes that
            // add one.
            GC.SuppressFinalize(this);
        }

		public bool Disposed
		{
			get { return _disposed; }
		}

        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose returns at once, so cleanup in an override runs only once.
            if (_disposed)
                return;

            _disposed = true;
        }

		#endregion

        #region Updating
        public virtual bool IsStatic
        {
            get { return false; }
        }

        public virtual void DoneUpdating()
        {
        }
        #endregion

        #region Closing/Opening
        /// <summary>
        /// Returns true if the view can be closed and opened by the user selecting tab context menu.
        /// This will close the visible tab and free any resources this view is using.
        /// It will also remove it from the consolidated menu.
        /// </summary>
        public virtual bool CanBeClosedIndividually
        {
            get { return false; }
        }

        /// <summary>
        /// Returns true if the view can be closed immediately. It's used to potentially avoid premature destruction of the view.
        /// </summary>
        public virtual bool CanCloseNow
        {
            get { return false; }
        }
        #endregion

		#region Online update
		private bool _updateDataOnly;

		protected bool UpdateDataOnly
		{
			get { return _updateDataOnly; }
			set { _updateDataOnly = value; }
		}

		/// <summary>
		/// Update runs with UpdateDataOnly set to true, so an Update override can tell a live
		/// refresh from a full one. The flag is false again once Update returns.
		/// </summary>
		public void UpdateOnline(IDataNodeView dataNode)
		{
			_updateDataOnly = true;
			Update(dataNode);
			_updateDataOnly = false;
		}

		/// <summary>
		/// Update the view immediately after the data node is added. That way user would see
		/// the result immediately upon the update is done.
		/// </summary>
		public virtual void UpdateImmediately(IDataNodeView recordDataNode)
		{
		    Update(recordDataNode);
		}
		#endregion

		#region IViewSnapshotSource Members


		public virtual IViewSnapshotManager SnapshotManager
		{
			get { return _snapshotManager; }
		}

		#region SnapshotDataChanged Event
		[Description("Raised when SnapshotDataChanged.")]
		public event EventHandler<SnapshotPropertyEventArgs> SnapshotDataChanged;

		protected virtual void OnSnapshotDataChanged(SnapshotPropertyEventArgs e)
		{
			if (SnapshotDataChanged != null)
				SnapshotDataChanged(this, e);
		}
		#endregion

		#endregion
	}
}
