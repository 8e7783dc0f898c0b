/*
 * Lets a Chart host user annotations: it draws the annotation objects and turns mouse and keyboard
 * input into creating, selecting, modifying, deleting and clipboard actions on an AnnotationList.
 * The chart reaches it through the explicit extension, paint, mouse and keyboard interface
 * members. Editing runs only while the list's HasPendingChanges flag (exposed as EnableUI) is set;
 * otherwise mouse-down and mouse-move only follow hyperlinks. Mouse and keyboard handlers share
 * edit state through the list's HitObject, HitState and AnnotationType, so what a mouse-down
 * records is what a later mouse-up or double-click reads. After a state change the handlers raise
 * the matching public event and ask the toolbar host to refresh its command states.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;

using DravoTec.WinForms.Internal;
using DravoTec.WinForms;
using System.ComponentModel.Design;

namespace DravoTec.WinForms.Annotation
{
	/// <summary>
	/// Most behavior is reached through the explicit interface members below, so callers holding
	/// only the class type see the public properties and events.
	/// </summary>
	[ToolboxItem(false)]
    [DefaultProperty("Chart")]
    [Designer(typeof(DravoTec.WinForms.Internal.LinkedExtensionDesigner))]
	public class Annotations : Component 
        , IExtensionX, IPaintX, IPersistable, IMouseX, IKeyboardX, ILinkedExtension
	{
		/// <summary>
		/// Reported as the Version in ExtensionInfo; it is zero here.
		/// </summary>
		private const int __VersionIndex__ = 0x0;
        // Editing
        private AnnotationList _list;
        /// <summary>
        /// Owns the toolbar, the command collection and the context menu. Dispose sets it to null,
        /// so members that use it must not run after disposal.
        /// </summary>
        private AnnotationToolbarHost _tools;

	    /// <summary>
	    /// Filled lazily by EnsureResources and released in Dispose.
	    /// </summary>
	    private System.Resources.ResourceSet _resources;
        /// <summary>
        /// Assigned only in Attach and read by Container and Chart; null while the component is not
        /// attached to a Chart.
        /// </summary>
        private Chart _chart;
        /// <summary>
        /// Holds the 1x1 bitmap behind MeasureGraphics; it is created and disposed together with
        /// _cacheGraphics.
        /// </summary>
        private Bitmap _cache;
        private Graphics _cacheGraphics;

        #region Events
        /// <summary>
        /// Private backing delegates for the public events further down: the add and remove
        /// accessors forward to them, and the On... methods invoke them.
        /// </summary>
        private event MouseEventHandler EventMouseDown;
        private event MouseEventHandler EventMouseUp;
        private event MouseEventHandler EventMouseMove;
        private event AnnotationEventHandler EventObjectCreated;
        private event EventHandler EventSelectionChanged;
        private event EventHandler EventSelectionDeleted;
        private event AnnotationEventHandler EventClick;
        private event AnnotationCommandEventHandler EventInternalCommand;
        private event AnnotationCommandEventHandler EventUserCommand;
        #endregion

        #region Construcion
        #region Members
        /// <summary>
        /// Creates a new Annotation object.
        /// </summary>
		public Annotations() : base()
		{
            // The list and the toolbar host both receive this component so they can call back into
            // it; both exist before any interface method can run.
            _list = new AnnotationList(this);
            _tools = new AnnotationToolbarHost(this);
		}

	    /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                // The foreach casts each item to IDisposable and disposes it, before the list and
                // its selection are emptied.
                foreach (IDisposable o in _list)
                    o.Dispose();

                _list.Clear();
			    _list.Selection.Clear();

                if (_resources != null)
                    _resources.Dispose();

                if (_tools != null)
                {
                    // Detaches the toolbar from its container and disposes it. Nulling the field
                    // means a second Dispose skips this step.
                    _tools.DetachAndDispose();
                    _tools = null;
                }

                // The Graphics is disposed before the bitmap it was created from.
                if (_cacheGraphics != null)
                {
                    _cacheGraphics.Dispose();
                    _cacheGraphics = null;
                }

                if (_cache != null)
                {
                    _cache.Dispose();
                    _cache = null;
                }
				
			    // Only drops the reference. The component is not removed from the chart's
			    // Extensions collection here.
			    _chart = null;
			}
		}
        #endregion

        #endregion

	    #region Persistence

        /// <summary>
        /// Call this function to serialize chart data
        /// </summary>
        /// <param name="save">true=save, false=load</param>
        /// <param name="archive">Archive object used to serialize data</param>
        void IPersistable.Serialize(bool save, IPersistBase archive)
        {
            // Version number passed by ref under "_Build" with a default of 0 when the archive is
            // not versioned. It then becomes the archive's FileVersion for the nested entries.
            int build = 0x0;
            // The caller's FileVersion is saved so it can be restored after the nested entries
            // have used this component's build number.
            int v = archive.FileVersion;

            if ((archive.Flags & PersFlags.Versioned) == 0)
            {
                // Version
                archive.Serialize("_Build", ref build, build);
            }

            archive.FileVersion = build;
            FileContents contents = (FileContents)archive.FileContents;

            // The list itself goes through the archive only when this bit of FileContents is set.
            // Otherwise the current list stays, and only the defaults and state below are handled.
            if (((uint)contents & 0x00000200) != 0x0)
            {
                // The returned list replaces _list, so the colors and the flag below are read or
                // written on whatever list the archive produced. The flags let entries be null and
                // let a null list fall back to a default.
                _list = (AnnotationList)archive.Serialize("List", _list, null, ObjFlags.List | ObjFlags.ItemTypes | ObjFlags.DefaultOnNull |
                    ObjFlags.NoWarning |
                    ObjFlags.CanHaveNull);
            }

            archive.Serialize("DefaultFillColor", ref _list.FillColor);
            archive.Serialize("DefaultBorderColor", ref _list.BorderColor);
            // The "Enabled" entry maps to HasPendingChanges, the same flag that EnableUI exposes,
            // with false as its default.
            archive.Serialize("Enabled", ref _list.HasPendingChanges, false);
            // Toolbar state goes into the same archive right after the list settings, still under
            // this component's build number.
            _tools.SerializeState(save, archive);

            // Restores the caller's version so that entries serialized after this component are
            // not affected.
            archive.FileVersion = v;

            // After a load, assigning this component back to the list tells it and any loaded
            // objects which component owns them.
            if (!save)
            {
                // Inform serialization process AnnotationObjects might have been serialized.
                _list.Annotations = this;
            }
        }
	    #endregion
        #region IExtension Members

        #region Internal Members
        // statics
        internal Graphics MeasureGraphics
        {
            // Builds a Graphics on a 1x1 bitmap the first time it is asked for, then returns that
            // same instance until Dispose releases it. This gives a Graphics that is not tied to
            // any control or paint call.
            get
            {
                if (_cacheGraphics != null)
                    return _cacheGraphics;
                else
                {
                    _cache = new Bitmap(1, 1);
                    _cacheGraphics = Graphics.FromImage(_cache);

                    return _cacheGraphics;
                }
            }
        }
   
        internal string FormatCurrentIndex()
        {
            // Uses the invariant culture so the text does not change with locale; for example,
            // index 12 gives "12".
            return string.Format(
                System.Globalization.CultureInfo.InvariantCulture, "{0}", this.List.CurrentObjectIndex);
        }            
        #endregion

        /// <summary>
        /// HighLander extension
        /// </summary>
        /// <returns></returns>
        bool Internal.IExtensionX.Attach(IContainerX container)
        {
            // A null container detaches the toolbar, and any other container attaches it.
            if (container == null)
                _tools.DetachFromContainer();
            else
                _tools.AttachToContainer(container);

            // The "as" cast leaves _chart null for any container that is not a Chart. After that,
            // every annotation is handed this component again as its container. The method returns
            // true only when detaching.
            _chart = container as Chart;

            // parent releation
            foreach (AnnotationObject annotation in List)
                annotation.SetContainer(this);

            return container == null;
        }      
            
        bool Internal.IExtensionX.InitializeCommands(CommandCollection commands)
        {
            // Toolbar commands are contributed only when the component is attached to a Chart and
            // UI editing is on. In every case the method returns false.
            if (_chart != null && this._list.HasPendingChanges)
                _tools.AddToolBarCommand(commands);

            return false;
        }

        Internal.ExtensionInfo Internal.IExtensionX.ExtensionInfo
        {
            get
            {
                // A new ExtensionInfo is built on each read, named "Annotation" and carrying
                // __VersionIndex__.
                ExtensionInfo info = new ExtensionInfo();
                info.Name = "Annotation";
                info.Version = __VersionIndex__;
                return info;
            }        
        }

        IUIObject Internal.IExtensionX.GetUIObjectFromString(string[] list)
        {
            // Expects exactly one string, holding a list index; any other count returns null.
            // int.Parse uses the current culture and throws on text that is not a number.
            if (list.Length != 1)
                return null;

            int idx = int.Parse(list[0]);

            return this.List[idx];
        }
        #endregion
        #region IPaint Members

        bool Internal.IPaintX.PaintBackground(
            IGraphicsEx gr, 
            Rectangle rect, 
            bool container, 
            int objectIndex, int axisIndex)
        {
            // The background and recalc passes draw nothing and report false.
            return false;
        }

        bool Internal.IPaintX.PaintAfter(
            IGraphicsEx gr, 
            Rectangle rect, 
            bool container, 
            int objectIndex, int axisIndex)
        {
            // PaintBefore and PaintAfter both go to PaintObjects. They differ only in the boolean
            // passed: true from PaintBefore, false from PaintAfter.
            this._list.PaintObjects(gr, rect, container, false, objectIndex, axisIndex);
			return false;
		}

        bool Internal.IPaintX.PaintBefore(
            IGraphicsEx gr, 
            Rectangle rect, 
            bool container, 
            int objectIndex, int axisIndex)
        {
            this._list.PaintObjects(gr, rect, container, true, objectIndex, axisIndex);
			return false;
		}

        bool Internal.IPaintX.PaintRecalc(
            IGraphicsEx gr, 
            Rectangle rect, 
            bool container)
        {
            return false;
		}

	    #endregion
        #region IUIProc Members

        // methods for UI processing
        #region Mouse
        /// <summary>
        /// Processes MouseDown event
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        bool Internal.IMouseX.MouseDown(MouseEventArgs e)
        {
            // Editing path. A double click (Clicks > 1) with the left button finishes a captured
            // creation or follows a link; with the right button it reports whether an object is
            // hit. A single left click selects or creates, and a single right click runs
            // EndModify.
            if (this._list.HasPendingChanges)
            {
                // MouseDown subscribers are notified before any editing happens, and whether or
                // not the click ends up handled.
                OnMouseDown(e);

                // Modifiers come from Control.ModifierKeys, because MouseEventArgs carries none.
                Keys keyData = Control.ModifierKeys;
                bool handled = false;

                if (e.Clicks > 1)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        handled = AnnotationAction(e.X, e.Y, keyData);
                    }
                    else if (e.Button == MouseButtons.Right)
                    {
                        handled = HasSelection(e.X, e.Y, keyData);
                    }
                }
                else
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        handled = SelectAt(e.X, e.Y, keyData);
                    }
                    else if (e.Button == MouseButtons.Right)
                    {
                        handled = EndModify(e.X, e.Y, keyData);
                    }
                }
               
                return handled;
            }

            // With UI editing off, a left click only follows the link of the annotation under the
            // pointer. Any other button is left unhandled.
            if (e.Button == MouseButtons.Left)
            {
                AnnotationObject obj = HitTest(e.X, e.Y);
                return NavigateLink(obj, false);
            }

            return false;
        }

        bool Internal.IMouseX.MouseUp(MouseEventArgs e)
        {
            if (this._list.HasPendingChanges)
            {
                Keys keyData = Control.ModifierKeys;
                bool handled = false;

                OnMouseUp(e);

                // Releasing the right button opens the context menu through BeginDrag. Releasing
                // the left button gives the point to the list's MouseUpAt through
                // CompleteCreation.
                if (e.Button == MouseButtons.Right)
                {
                    handled = BeginDrag(e.X, e.Y, keyData);
                }
                else if (e.Button == MouseButtons.Left)
                {
                    handled = CompleteCreation(e.X, e.Y, keyData);
                }
                return handled;
            }

            // With UI editing off, mouse-up is never handled.
            return false;
        }

        bool Internal.IMouseX.MouseMove(MouseEventArgs e)
        {
            // The hit test runs on every move, before the enabled check, because both the editing
            // branch and the link branch need it.
            AnnotationObject obj = HitTest(e.X, e.Y);

            // Move editing runs only when nothing is under the pointer or the object allows modify
            // or move. A locked object falls through to the link test, so hovering it can still
            // show the hand cursor.
            if (this._list.HasPendingChanges && (obj == null || obj.AllowModify || obj.AllowMove))
            {
                OnMouseMove(e);

                int x = e.X;
                int y = e.Y;

                Keys keyData = Control.ModifierKeys;

                // Only the Shift bit is passed on, as a boolean, and the list decides whether the
                // move is handled.
                return this._list.MouseMoveAt(new Point(x, y), (keyData & Keys.Shift) == Keys.Shift);
            }

            // Passing testOnly true lets the container check the link without navigating. A
            // non-empty link switches the cursor to a hand and counts as handled.
            if (NavigateLink(obj, true))
            {
                Cursor();
                return true;
            }

            return false;
        }

        private void Cursor()
        {
            // Casts the container's Window to Control. A SecurityException is ignored and leaves
            // the cursor unchanged.
            try
            {
                ((Control)Container.Window).Cursor = Cursors.Hand;
            }
            catch (System.Security.SecurityException)
            {
            }
        }


        #endregion
        #region MouseManagers

        internal bool SelectAt(int X, int Y, Keys keyData)
        {
            Point pt = new Point(X, Y);
            AnnotationObject objectHit = null;

            // While an object is being captured, a left click only updates that object's hit
            // coordinates and moves both LastMousePoint and MouseDownPoint to the click, and the
            // click counts as handled.
            if (_list.HitObject != null && (_list.HitState & HitFlag.Capture) == HitFlag.Capture)
            {
                _list.HitObject.HitTestCoords(X, Y);
                _list.LastMousePoint = _list.MouseDownPoint = pt;
                return true;
            }

            // Tries to create an object of the pending AnnotationType at the click with zero width
            // and height. A null result means no new object was made.
            objectHit = _list.CreateObject(_list.AnnotationType, X, Y, 0, 0);

            if (objectHit != null)
            {
                _list.HitObject = objectHit;
                // The new object becomes the hit object with Is, Modify, Fill, Border and Text
                // set, plus whatever flags its own hit test at the click returns.
                _list.HitState = HitFlag.Is | HitFlag.Modify | HitFlag.Fill | HitFlag.Border | HitFlag.Text;
                _list.HitState |= _list.HitObject.HitTestCoords(X, Y);
            }
            else
            {
                AnnotationObject current = _list.HitObject;

                // When nothing was created, a previous hit object that can be neither modified nor
                // moved follows its link instead of being edited.
                if (current != null && !current.AllowModify && !current.AllowMove && NavigateLink(current, false))
                    return true;
            }

            // keyData == Keys.Shift is true only for Shift alone; Shift+Ctrl passes false here.
            // The check below tests just the Shift bit.
            if (_list.MouseDownAt(pt, keyData == Keys.Shift))
                return true;

            // A click the list did not take, made without Shift, clears the selection, raises
            // SelectionChanged and refreshes the commands. It still returns false.
            if ((keyData & Keys.Shift) != Keys.Shift)
            {
                _list.ResetSelection();
                OnSelectionChanged();
                _tools.UpdateCommandStates();
            }

            return false;
        }

        private bool NavigateLink(AnnotationObject annotation, bool testOnly)
        {
            // A null annotation, a missing link or an empty link returns false. Otherwise the
            // container gets the link and true is returned. testOnly is passed through unchanged:
            // true from MouseMove, false from clicks.
            Link link = null;

            if (annotation != null)
                link = annotation.Link;

            if (link != null && !((ILink)link).IsEmpty)
            {
                Container.NavigateToHyperlink(link, testOnly);
                return true;
            }

            return false;
        }

        internal bool EndModify(
            int X, int Y,
            Keys keyData
            )
        {
            // A right single click on a hit object carrying the Modify flag selects it. Holding
            // Shift passes true as the second argument; the third argument is always true here.
            if (_list.HitObject != null && (_list.HitState & HitFlag.Modify) == HitFlag.Modify)
            {
                _list.SelectObject(_list.HitObject, (keyData & Keys.Shift) == Keys.Shift, true);
                OnSelectionChanged();
                return true;
            }

            return false;
        }

        internal bool AnnotationAction(
            int X, int Y,
            Keys keyData
            )
        {
            // A left double click during capture clears the Capture bit, then finishes the
            // creation at that point. It returns true whatever CompleteCreation reports.
            if ((_list.HitState & HitFlag.Capture) == HitFlag.Capture)
            {
                _list.HitState &= ~HitFlag.Capture;
                CompleteCreation(X, Y, keyData);
                return true;
            }

            // Outside capture, a double click follows the hit object's link, if it has one.
            return NavigateLink(_list.HitObject, false);
        }

        internal bool HasSelection(
            int X, int Y,
            Keys keyData
            )
        {
            // The coordinates and keys are ignored; only whether the list holds a hit object
            // matters.
            return _list.HitObject != null;
        }

        internal bool CompleteCreation(
            int X, int Y,
            Keys keyData
            )
        {
            Point pt = new Point(X, Y);

            // Nothing happens unless the list's MouseUpAt accepts the release. As in SelectAt,
            // only Shift alone counts as Shift.
            if (!_list.MouseUpAt(pt, keyData == Keys.Shift))
                return false;

            // ObjectCreated is raised only while a type is still pending. AnnotationType is then
            // reset to null, so the next SelectAt passes null to CreateObject.
            if (_list.AnnotationType != null)
                OnObjectCreated(new AnnotationEventArgs(_list.HitObject));

            OnSelectionChanged();
            _list.AnnotationType = null;
            _tools.UpdateCommandStates();
            return true;
        }

		internal bool BeginDrag(
			int X, int Y,
			Keys keyData
			)
		{
            // A right release over a hit object with the Modify bit set shows the context menu at
            // the pointer and refreshes commands before the menu is used.
            if (_list.HitObject != null && (_list.HitState & HitFlag.Modify) != 0)
            {
                Point pt = new Point(X, Y);
                _tools.ShowContextMenu(pt, ResourceKind.Kind9);
                _tools.UpdateCommandStates();
                return true;
            }

			return false;
		}

	    #endregion
		#region KeyboardManagers

 		bool Internal.IKeyboardX.KeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			AnnotationObject temp = null;
			
			// Keys are ignored entirely while UI editing is off.
			if (!_list.HasPendingChanges)
				return false;

			Keys keyData = e.KeyData;
			Keys keyCode = e.KeyCode;
			
			// control becomes true whenever the Control bit is present in keyData, so Ctrl+Shift+C
			// still copies.
			bool control = false;
			Point cursorPos = Point.Empty;

			// Control click only (i.e., ignore Alt and Shift clicks)
			if ((keyData & Keys.Control) == Keys.Control)
				control = true;

			// Matching is done on KeyCode, which has the modifiers removed, so Shift+Delete also
			// deletes.
			switch (keyCode)
			{
				// Escape? -> Zero the mouse position:
				case Keys.Escape:
					// Escape gives (0,0) to HandleMouseUp with its last argument true, and the
					// list's answer becomes the return value.
					cursorPos.Y = cursorPos.X = 0;
					return _list.HandleMouseUp(cursorPos, false, true);

				// Inserts
				case Keys.Insert:
					// Insert uses the mouse's screen position converted to client coordinates and
					// creates a 50 by 50 object there. The key counts as handled even when
					// creation returns null.
					Control win = (Control)Container.Window;
					cursorPos = win.PointToClient(Control.MousePosition);

					if ((temp = _list.CreateObject(_list.AnnotationType, cursorPos.X, cursorPos.Y, 50, 50)) == null)
						return (true);

					OnObjectCreated(new AnnotationEventArgs(temp));
					// The new object is selected with false as the second argument, the value
					// EndModify passes when Shift is not held. Then SelectionChanged is raised.
					_list.SelectObject(temp, false, false);
					OnSelectionChanged();
					_tools.UpdateCommandStates();
					return (true);

				// Delete
				case Keys.Delete:
					// Delete counts as handled only when something was actually removed; otherwise
					// it falls through to return false.
					if (_list.DeleteSelected())
					{
						OnSelectionDeleted();
						_tools.UpdateCommandStates();
						return true;
					}
					break;

				// Copy
				case Keys.C:
					// Copy, paste and cut all reach the final return false through break, even
					// when they act.
					if (control)
						_list.CopyToClipboard();
					break;

				// Paste
				case Keys.V:
					if (control)
						_list.PasteFromClipboard();
					break;

				// Cut
				case Keys.X:
					// Cut copies, deletes and then raises SelectionDeleted, whatever
					// DeleteSelected returns.
					if (control)
					{
						_list.CopyToClipboard();
						_list.DeleteSelected();
						OnSelectionDeleted();
					}
					break;
			}

			return false;
		}

        bool Internal.IKeyboardX.KeyUp(System.Windows.Forms.KeyEventArgs e)
		{
			// Key releases are never handled.
			return false;
		}

        bool IKeyboardX.SetFocus(bool obtainFocus)
        {
            // Focus requests are never taken.
            return false;
        }

		#endregion

		#endregion		
		#region Helper Functions

        internal static string GetResourceName(string resName)
        {
            // Manifest names take the namespace as a prefix: "Strings" becomes
            // "DravoTec.WinForms.Annotation.Strings".
            return typeof(Annotations).Namespace + "." + resName;
        }

        internal static System.Resources.ResourceManager CreateResourceManager(string resName, Type type)
        {
            // The name is given the namespace prefix, and the resources are read from this
            // assembly. type is the ResourceSet class to create; null selects the default.
            return new System.Resources.ResourceManager(GetResourceName(resName),
                typeof(Annotations).Assembly, type);
        }
        
        internal System.Resources.ResourceSet LoadResourceSet(string resName, Type type)
        {
            System.Resources.ResourceManager rm = CreateResourceManager(resName, type);
            // Asks for the current UI culture, creating the set if needed and falling back to
            // parent and neutral cultures.
            return rm.GetResourceSet(System.Globalization.CultureInfo.CurrentUICulture, true, true);
        }

        internal void EnsureResources()
        {
            // The set is loaded only once, so a later change of CurrentUICulture does not reload
            // it.
            if (_resources == null)
                _resources = LoadResourceSet("Strings", null);
        }

        internal string GetResourceString(string id)
        {
            if (_resources == null)
                EnsureResources();
            // ResourceSet.GetString returns null when id is not present.
            return _resources.GetString(id);
        }         
		#endregion


        #region Public Members

        /// <summary>
        /// Gets the parent container (if there is one)
        /// </summary>
        internal IContainerX Container
        {
            // Returns _chart, so it is null whenever Attach received a container that is not a
            // Chart.
            get { return _chart; }
        }

        internal bool HasEvent
        {
            // True when something has subscribed to the private Click event.
            get { return this.EventClick != null; }
        }

	    /// <summary>
		/// Gets the parent Chart
		/// </summary>
        [Browsable(false)]
        public Chart Chart
        {
            get { return _chart; }
            // This setter never writes _chart. It only moves this component between the charts'
            // Extensions collections, and the field changes only when Attach runs. Setting the
            // chart that is already held does nothing.
            set { if (_chart == value) return; if (_chart != null) _chart.Extensions.Remove(this); if (value != null) value.Extensions.Add(this); }
        }

        /// <summary>
        /// Gets/Sets the type of object that will be created
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Type NewObjectType
        {
            get { return this._list.AnnotationType; }
            set
            {
                // Changing the pending type refreshes the command states right away.
                _list.AnnotationType = value;
                _tools.UpdateCommandStates();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public AnnotationList List
        {
            get { return this._list; }
        }

        /// <summary>
        /// Gets the current selection list
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public AnnotationListBase SelectionList
        {
            get { return this._list.Selection; }
        }
        
        /// <summary>
        /// Gets/Sets whether the user can intearct with annotation
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool EnableUI
        {
            // EnableUI reads and writes HasPendingChanges, the same flag saved as "Enabled".
            get { return this._list.HasPendingChanges;}
            set
            {
                _list.HasPendingChanges = value;
                _tools.UpdateCommandStates();
            }
        }

        #region ToolBar

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolBar ToolBar
        {
            // The toolbar comes from the host; the Content visibility means the designer
            // serializes its members rather than the reference.
            get { return _tools.GetToolBar(); }
        }

        #endregion ToolBar

        #region Commands
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public CommandCollection Commands
        {
            // The command collection is owned by the toolbar host.
            get { return _tools.GetCommandCollection(); }
        }
        #endregion Commands
        #region Attributes

        /// <summary>
        /// Gets/Sets the default fill color
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Color DefaultFillColor
        {
            get { return this._list.FillColor; }
            // Each color setter also refreshes the command states.
            set { _list.FillColor = value; _tools.UpdateCommandStates(); }
        }

        /// <summary>
        /// Gets/Sets the default border color
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Color DefaultBorderColor
        {
            get { return this._list.BorderColor; }
            set { _list.BorderColor = value; _tools.UpdateCommandStates(); }
        }

        /// <summary>
        /// Gets/Sets whether the current annotation is dirty.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsDirty
        {
            get { return this._list.IsDirty; }
            // IsDirty passes straight through to the list, without a command refresh.
            set { this._list.IsDirty = value; }
        }
        #endregion Attributes
        #region Utils

        /// <summary>
        /// Hit tests the x,y coordinates if there is an annotation object underneath it.
        /// </summary>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        /// <returns>AnnotationObject located at x,y; null otherwise</returns>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public AnnotationObject HitTest(int x, int y)
        {
            // The hit flags start at NoHit and are discarded; only the object under the point, or
            // null, is returned.
            HitFlag hit = HitFlag.NoHit;
            return this.List.HitTest(new Point(x, y), ref hit);
        }

        #endregion        
        #endregion

        #region Events

        // Mouse 
		
        /// <summary>
        /// Occurs when the mouse is down
        /// </summary>
        public new event MouseEventHandler MouseDown
        {
            // Subscriptions go to the private backing delegate, which OnMouseDown invokes.
            add { EventMouseDown += value; }
            remove { EventMouseDown -= value; }
        }

        /// <summary>
        /// Occurs when the mouse is up
        /// </summary>
        public new event MouseEventHandler MouseUp
        {
            add { EventMouseUp += value; }
            remove { EventMouseUp -= value; }
        }

        /// <summary>
        /// Occurs when the mouse is moved above the chart
        /// </summary>
        public new event MouseEventHandler MouseMove
        {
            add { EventMouseMove += value; }
            remove { EventMouseMove -= value; }
        }

        /// <summary>
        /// Occurs when the an Object is created
        /// </summary>
        public event AnnotationEventHandler ObjectCreated
        {
            add { EventObjectCreated += value; }
            remove { EventObjectCreated -= value; }
        }

        /// <summary>
        /// Occurs when the selection has changed.
        /// </summary>
        public event EventHandler SelectionChanged
        {
            add { EventSelectionChanged += value; }
            remove { EventSelectionChanged -= value; }
        }

        /// <summary>
        /// Occurs when the selection has been delete.
        /// </summary>
        public event EventHandler SelectionDeleted
        {
            add { EventSelectionDeleted += value; }
            remove { EventSelectionDeleted -= value; }
        }

        #region Hot_And_Ready

        /// <summary>
        /// Occurs when the user clicks on a complete annotation object.
        /// </summary>
        private event AnnotationEventHandler Click
        {
            // The event is private, so only this class can subscribe; HasEvent reports whether it
            // has done so.
            add { EventClick += value; }
            remove { EventClick -= value; }
        }
        #endregion
        
        public event AnnotationCommandEventHandler InternalCommand
        {
            // Handlers stored here are invoked by OnInternalCommand.
            add { EventInternalCommand += value; }
            remove { EventInternalCommand -= value; }
        }


        public event AnnotationCommandEventHandler UserCommand
        {
            // Handlers stored here are invoked by OnUserCommand.
            add { EventUserCommand += value; }
            remove { EventUserCommand -= value; }
        }


        #endregion

        #region Raise events
        /// <summary>
        /// Raises Mouse Down event
        /// </summary>
        /// <param name="e"></param>
        protected internal virtual void OnMouseDown(MouseEventArgs e)
        {
            // Handlers receive this component as the sender. Nothing is invoked when there are no
            // subscribers.
            if (EventMouseDown != null) EventMouseDown(this, e);
        }

        /// <summary>
        /// Raises Mouse Up event
        /// </summary>
        /// <param name="e"></param>
        protected internal virtual void OnMouseUp(MouseEventArgs e)
        {
            if (EventMouseUp != null) EventMouseUp(this, e);
        }

        /// <summary>
        /// Raises Mouse Move event
        /// </summary>
        /// <param name="e"></param>
        protected internal virtual void OnMouseMove(MouseEventArgs e)
        {
            if (EventMouseMove != null) EventMouseMove(this, e);
        }

        /// <summary>
        /// Raises Object Created event
        /// </summary>
        /// <param name="e"></param>
        protected internal virtual void OnObjectCreated(AnnotationEventArgs e)
        {
            if (EventObjectCreated != null) EventObjectCreated(this, e);
        }

        /// <summary>
        /// Raises SelectionChanged event
        /// </summary>
        /// <param name="e"></param>
        protected internal virtual void OnSelectionChanged(EventArgs e)
        {
            if (EventSelectionChanged != null) EventSelectionChanged(this, e);
        }

        /// <summary>
        /// This overload and the one for SelectionDeleted pass EventArgs.Empty.
        /// </summary>
        protected internal virtual void OnSelectionChanged()
        {
            OnSelectionChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Raises SelectionDeleted event
        /// </summary>
        /// <param name="e"></param>
        protected internal virtual void OnSelectionDeleted(EventArgs e)
        {
            if (EventSelectionDeleted != null) EventSelectionDeleted(this, e);
        }

        /// <summary>
        /// Raises SelectionDeleted event
        /// </summary>
        /// <param name="e"></param>
        protected internal virtual void OnSelectionDeleted()
        {
            OnSelectionDeleted(EventArgs.Empty);
        }

        /// <summary>
        /// Raises InternalCommand event
        /// </summary>
        /// <param name="e"></param>
        protected internal virtual void OnInternalCommand(AnnotationCommandEventArgs e)
        {
            if (EventInternalCommand != null) EventInternalCommand(this, e);
        }

        /// <summary>
        /// Raises UserCommand event
        /// </summary>
        /// <param name="e"></param>
        protected internal virtual void OnUserCommand(AnnotationCommandEventArgs e)
        {
            if (EventUserCommand != null) EventUserCommand(this, e);
        }

        /// <summary>
        /// Raises Click event
        /// </summary>
        /// <param name="e"></param>
        protected internal virtual void OnClick(AnnotationEventArgs e)
        {
            // Raises the private Click event to its subscribers.
            if (EventClick != null) EventClick(this, e);
        }
        #endregion       
    }
}
