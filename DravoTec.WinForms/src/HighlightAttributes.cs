/*
 * Manages chart highlighting by keeping the current mode, the current resolver and a set of bit
 * flags, and by raising highlight events when these change. Mouse, key and programmatic calls all
 * go through _HighlightItem to highlight an item and through RemoveHighlight to clear it. Each of
 * these fires the Highlighting event, whose handlers may replace the resolver, and then the legacy
 * Highlighted event. A lock counter, used by the programmatic HighlightItem, clears the Active
 * flag so that mouse input is ignored until the highlight is cleared. ApplyHighlight merges
 * highlight point attributes into an element's attributes while it is drawn.
 */
#pragma warning disable 1591
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.Internal.Highlight;

namespace DravoTec.WinForms {

	/// <summary>
	/// Contains the attributes related to highlighting.
	/// </summary>
	[TypeConverter (typeof (ExpandableObjectConverter))]
	public sealed class HighlightAttributes : IHighlightManager, System.IDisposable, IPersistable, IRequiresAmbient {
		/// <summary>
		/// The low three bits copy the low three bits of flags, which among the declared flags are
		/// Dimmed2 and UrlFlag; HighlightModes.On marks that an item is highlighted.
		/// </summary>
		HighlightModes mode;
		HighlightSpeed speedEx  = HighlightSpeed.Normal;
		HighlightFlags flags = HighlightFlags.DefaultFlags;
		IHighlightSource highlightSource;
		Chart chart;
		/// <summary>
		/// Net total of the counters passed to Lock; while it is nonzero, Active stays cleared and
		/// Enabled only records the Enabled2 bit.
		/// </summary>
		int lockCounter = 0;
		IHighlightResolver resolver;
		/// <summary>
		/// Hover events counted since the last move or leave, compared against the integer value of
		/// speedEx to delay highlighting.
		/// </summary>
		int mouseCounter = 0;

		/// <summary>
		/// User point attributes, created lazily by the PointAttributes property and applied after
		/// the gallery's own highlight attributes.
		/// </summary>
		PointAttributes attr;
		/// <summary>
		/// Highlight attributes taken from the gallery type; resetCache clears it.
		/// </summary>
		PointAttributes attrCache;
		Gallery galleryCache;

		HighlightModes modeCache;

		HighlightEventHandler eventDelegate;

		#pragma warning disable 0067
		/// <summary>
		/// Handlers of the Highlighting event, which may replace the resolver that is about to be
		/// used.
		/// </summary>
		HighlightingEventHandler eventDelegateEx;
		#pragma warning restore 0067

		/// <summary>
		/// Initializes a new instance of the <see cref="HighlightAttributes"/> class.
		/// </summary>
		public HighlightAttributes() : this (null) {
		}

		internal HighlightAttributes (Chart chart) {
			this.chart = chart;
		}

		#region  IDisposable Implementation

		/// <summary>
		/// Disposes the user point attributes, if they were ever created, and drops the gallery
		/// cache.
		/// </summary>
		void System.IDisposable.Dispose() {
			if (attr != null)
				((System.IDisposable)attr).Dispose();

			resetCache ();
		}

		private void resetCache () {
			attrCache = null;
			galleryCache = (Gallery)(-1);
		}

		#endregion

		#region  IPersistable Implementation

		/// <summary>
		/// One call serves both reading and writing. Only the bits in PersistedMask are written,
		/// and on reading the whole flags value is replaced, so UrlFlag, Ignored, Hovered and
		/// ModeApplied always come back cleared.
		/// </summary>
		void IPersistable.Serialize(bool writing, IPersistBase stream) {
			HighlightFlags persisted = (HighlightFlags)stream.Serialize ("Flags", (System.Enum)(flags & HighlightFlags.PersistedMask), (System.Enum)HighlightFlags.DefaultFlags);
			if (!writing)
				flags = persisted;
			speedEx = (HighlightSpeed) stream.Serialize ("Speed", speedEx, HighlightSpeed.Normal);
			attr = (PointAttributes) stream.Serialize ("PointAttributes", attr, null);
		}

		void IRequiresAmbient.SetAmbient (IAmbient parent) {
			chart = parent as Chart;
		}

		#endregion

		#region IHighlightManager Implementation

		void IHighlightManager.HighlightItem (object item, HighlightEventArgs e) {
			_HighlightItem (item, e, true);
		}

		/// <summary>
		/// Any move restarts the hover count. While an item is highlighted, the pointer is
		/// hit-tested again, and the highlight is removed or moved when the pointer leaves the item
		/// or reaches a different one.
		/// </summary>
		void IHighlightManager.OnMouseMove (int x, int y, IHighlightSource source) {

			if ((flags & HighlightFlags.Active) == 0)
				return;

			bool resetMouse = false;
			if ((flags & HighlightFlags.Hovered) != 0) {
				flags &= ~HighlightFlags.Hovered;
				resetMouse = true;
			}

			mouseCounter = 0;

			if (IsHighlighting) {
				HighlightEventArgs e;
				e = new HighlightEventArgs ();

				if (!source.IsHighlight (chart, new Point (x, y), e)) {
					RemoveHighlight (source, false);
					resetMouse = true;
				} else if (!resolver.Equals (e.Resolver)) {
					if ((e.Mode & HighlightModes.Immediate) == 0) {
						RemoveHighlight (source, false);
						resetMouse = true;
					} else
						_HighlightItem (source, e, false);
				}
			}

			if (resetMouse)
				source.ResetMouse ();
		}

		/// <summary>
		/// Highlights only after enough consecutive hovers; each early hover calls ResetMouse so
		/// that another hover event can arrive.
		/// </summary>
		void IHighlightManager.OnMouseHover (object control, IHighlightSource source) {
			if ((flags & HighlightFlags.Active) == 0)
				return;

			if (chart.Capture)
				return;

			mouseCounter++;
			// For example, if the speed's integer value is 3, the first two hovers return here and
			// the third one goes on.
			if (mouseCounter < (int)speedEx) {
				source.ResetMouse ();
				return;
			}

			// After Ignore, one hover is swallowed and turned into Hovered; the next move then
			// clears Hovered and resets the mouse.
			if ((flags & HighlightFlags.Ignored) != 0) {
				flags &= ~HighlightFlags.Ignored;
				flags |= HighlightFlags.Hovered;
				return;
			}

			Control ctrl = (Control)control;
			Point point = ctrl.PointToClient (System.Windows.Forms.Control.MousePosition);
			HighlightEventArgs e;
			e = new HighlightEventArgs ();

			if (!source.IsHighlight (chart, point, e)) {
				RemoveHighlight (source, false);
				source.ResetMouse ();
				return;
			}

			_HighlightItem (source, e, false);
		}

		void IHighlightManager.OnMouseLeave (IHighlightSource source) {
			if ((flags & HighlightFlags.Active) == 0)
				return;

			mouseCounter = 0;
			RemoveHighlight (source, false);
		}

		/// <summary>
		/// While Ignored is set, the first source entered is remembered, and entering any other
		/// source ends the ignore.
		/// </summary>
		void IHighlightManager.OnMouseEnter (IHighlightSource source) {
			if ((flags & HighlightFlags.Ignored) == 0)
				return;

			if (highlightSource == null) {
				highlightSource = source;
				return;
			}

			if (highlightSource != source) {
				flags &= ~HighlightFlags.Ignored;
				highlightSource = null;
			}
		}


		IHighlightResolver IHighlightManager.Resolver {
			get { return resolver; }
		}

		HighlightState IHighlightManager.GetState (HighlightType type, object item) {
			return resolver == null ? HighlightState.Normal : resolver.GetState (type, item);
		}

		Highlightable IHighlightManager.CanHighlight (HighlightType type, object item) {
			return resolver == null ? Highlightable.No : resolver.CanHighlight (type, item);
		}

		HighlightModes IHighlightManager.Mode {
			get { return mode; }
		}

		/// <summary>
		/// Looks up the gallery highlight attributes again when the element's gallery or the mode
		/// has changed since the last call, then applies them and then the user point attributes to
		/// the same element attributes.
		/// </summary>
		void IHighlightManager.ApplyHighlight (AttributesBase attributes) {
			if (galleryCache != attributes.gallery || modeCache != mode) {
				modeCache = mode;
				galleryCache = attributes.gallery;
				resetCache ();

				attrCache = (PointAttributes) attributes.galleryType.GetAttr (attributes.galleryIndex, GalleryAttribute.Highlight, this, null);
			}

			if (attrCache != null)
				attrCache.Apply (attributes);

			if (attr != null)
				attr.Apply (attributes);
		}

		/// <summary>
		/// Suppresses hover highlighting, through the Ignored flag, until the pointer enters
		/// another source.
		/// </summary>
		void IHighlightManager.Ignore (IHighlightSource source) {
			flags |= HighlightFlags.Ignored;
			highlightSource = source;
			if (source != null)
				source.ResetMouse();
		}

		IUIObject IHighlightManager.GetUIObject (HighlightEventArgs e) {
			return null;
		}

		/// <summary>
		/// Positive counters lock and negative counters unlock. For example, Lock(1) from 0 clears
		/// Active and returns 1; Lock(-1) then returns 0 and sets Active again only if Enabled2 is
		/// set.
		/// </summary>
		int IHighlightManager.Lock (int counter) {
			if (lockCounter == 0 && counter > 0)
				flags &= ~HighlightFlags.Active;

			lockCounter += counter;

			if (lockCounter == 0 && counter < 0) {
				if ((flags & HighlightFlags.Enabled2) != 0)
					flags |= HighlightFlags.Active;
				else
					flags &= ~HighlightFlags.Active;
			}
			return lockCounter;
		}

		void IHighlightManager.GenerateEvent (HighlightEvent evt, IUIObject uiObject) {
			switch (evt) {
				case HighlightEvent.Url:
					chart.OnProcessUrl (uiObject);
					break;
			}
		}

		#region IHighlightManager Legacy Events
		event HighlightEventHandler IHighlightManager.Highlighted {
			add { eventDelegate += value; }
			remove { eventDelegate -= value; }
		}

		#endregion

		void IHighlightManager.ShowHighlightedObject (IHitTestElement hitTestItem, MouseButtons mouseButton) {
			IHighlightObject hlo;
			hlo = hitTestItem as IHighlightObject;
			if (hlo == null)
				return;

			HighlightEventArgs e;
			e = new HighlightEventArgs ();
			e.Resolver = resolver;
			e.MouseButton = mouseButton;

			// IsHighlight may replace the preset resolver; nothing is highlighted unless a
			// resolver remains.
			if (hlo.IsHighlight (chart, hitTestItem.ContextData, e) && e.Resolver != null) {
				_HighlightItem (null, e, true);
			}
		}

		void IHighlightManager.ClearHighlight (object sender) {
			RemoveHighlight (sender, false);
		}

		#endregion

		#region Internal Events
		internal event HighlightEventHandler Highlighted {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { eventDelegate += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { eventDelegate -= value; }
		}

		internal event HighlightingEventHandler Highlighting {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { eventDelegateEx += value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { eventDelegateEx -= value; }
		}
		#endregion

		internal bool IsHighlighting { get { return (mode & HighlightModes.On) != 0; } }

		/// <summary>
		/// Highlighting handlers receive the resolver's own event args, or synthetic left-click
		/// args when there is no resolver, and may store a different resolver in them, which is
		/// then returned. Highlighted handlers are called after them with e.
		/// </summary>
		IHighlightResolver FireHighlighted (object control, HighlightEventArgs e, IHighlightResolver oldResolver) {

			if (eventDelegateEx != null) {
				HighlightingEventArgs eex;
				if (oldResolver != null) {
					eex = oldResolver.GetHighlightingEventArgs ();
					eex.Resolver = oldResolver;
				} else {
					MouseEventArgs mouseArgs = new MouseEventArgs (MouseButtons.Left, 1, 0, 0, 0);
					eex = new HighlightingEventArgs (mouseArgs, null);
				}

				eventDelegateEx (control, eex);
				oldResolver = eex.Resolver;
			}

			if (eventDelegate != null)
				eventDelegate (control, e);

			return oldResolver;
		}

		/// <summary>
		/// With removeAll set, highlighting the item that is already highlighted does nothing.
		/// </summary>
		void _HighlightItem (object control, HighlightEventArgs e, bool removeAll) {
			if (eventDelegate != null && IsHighlighting) {
				if (removeAll && resolver.Equals (e.Resolver))
					return;

				// Before the new item is applied, a Transition event carrying the previous
				// resolver is fired, while Highlighting handlers see the new resolver.
				mode = (HighlightModes)((int)flags & 7);

				HighlightEventArgs ee;
				ee = new HighlightEventArgs (HighlightModes.Transition);
				ee.Resolver = resolver;	// previous resolver
				resolver = e.Resolver;
				resolver = FireHighlighted (control, ee, resolver);
			}

			bool applied = (flags & HighlightFlags.ModeApplied) != 0;
			// ModeApplied records whether the new resolver can highlight series; when this
			// changes, the gallery cache is dropped so that ApplyHighlight looks the attributes up
			// again.
			bool canHighlight = e.Resolver.CanHighlight (HighlightType.Series, new SeriesPointInfo()) != Highlightable.No;
			if (canHighlight != applied)
				resetCache ();

			if (canHighlight)
				flags |= HighlightFlags.ModeApplied;
			else
				flags &= ~HighlightFlags.ModeApplied;

			// The final mode joins the caller's mode, On and the flag bits; it is written back
			// into e so that handlers see it.
			mode = e.Mode | HighlightModes.On;
			resolver = e.Resolver;
			mode |= (HighlightModes) ((int) flags & 7);
			e.Mode = mode;
			resolver = FireHighlighted (control, e, resolver);
		}

		/// <summary>
		/// A key the resolver reports as handled highlights its new state at once through Immediate
		/// mode.
		/// </summary>
		internal void HandleKey (bool down, KeyEventArgs args, IHighlightSource source) {
			if (resolver != null) {
				if (resolver.OnKey (down, args)) {
					HighlightEventArgs eventArgs;
					eventArgs = new HighlightEventArgs (HighlightModes.Immediate);
					eventArgs.Resolver = resolver;
					_HighlightItem (source, eventArgs, false);
				}
			}
		}

		/// <summary>
		/// Replaces only the three flag-derived bits of mode, keeping On, and announces the change
		/// as a GlobalChange event.
		/// </summary>
		internal void RefreshMode () {
			mode = (HighlightModes)((int)mode & ~7);
			mode |= (HighlightModes)((int)flags & 7);
			FireHighlighted (null, new HighlightEventArgs (mode | HighlightModes.GlobalChange), resolver);
		}

		internal bool Url {
			get { return (flags & HighlightFlags.UrlFlag) != 0; }
			set {
				if (value)
					flags |= HighlightFlags.UrlFlag;
				else
					flags &= ~HighlightFlags.UrlFlag;
				RefreshMode ();
			}
		}

		/// <summary>
		/// With unlockMouse set, any outstanding lock is undone first, which restores Active when
		/// Enabled2 is set and so lets the removal go ahead.
		/// </summary>
		void RemoveHighlight (object control, bool unlockMouse) {
			if (unlockMouse && lockCounter != 0)
				((IHighlightManager)this).Lock(-lockCounter);

			if (!IsHighlighting || (flags & HighlightFlags.Active) == 0)
				return;

			// Keeping only the flag bits drops On, so IsHighlighting becomes false.
			mode = (HighlightModes) ((int) flags & 7);

			if (eventDelegate != null)
				FireHighlighted (control, new HighlightEventArgs (HighlightModes.None), null);

			resolver = null;
		}

		/// <summary>
		/// Returns the string that represents the attributes.
		/// </summary>
		/// <returns>The string that represents the attributes.</returns>
		public override string ToString() {
			return "Highlight Attributes";
		}

		[Browsable(false)][DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public PointAttributes PointAttributes {
			get {
				// Creating the attributes on first access means Dispose and Serialize see null
				// until then.
				if (attr == null)
					attr = new PointAttributes();
				return attr;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the chart area allows highlighting of elements or not.
		/// </summary>
		[EldevexDescription ("HighlightAttributes.Enabled")]
		[NotifyParentProperty (true), DefaultValue (true)]
		public bool Enabled {
			get {
				return (flags & HighlightFlags.Enabled2) != 0;
			}
			set {
				if (value)
					flags |= HighlightFlags.Enabled2;
				else
					flags &= ~HighlightFlags.Enabled2;

				// While locked, only Enabled2 changes; Lock applies it to Active when the lock is
				// released.
				if (lockCounter == 0) {
					if (value)
						flags |= HighlightFlags.Active;
					else
						flags &= ~HighlightFlags.Active;
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the scene is dimmed when an object is about to be highlighted.
		/// </summary>
		[NotifyParentProperty (true), DefaultValue (true)]
		[EldevexDescription ("HighlightAttributes.Dimmed")]
		public bool Dimmed {
			get {
				return (flags & HighlightFlags.Dimmed2) != 0;
			}
			set {
				if (value)
					flags |= HighlightFlags.Dimmed2;
				else
					flags &= ~HighlightFlags.Dimmed2;
			}
		}

		/// <summary>
		/// Allows you to specify whether 
		/// <see cref="PointAttributes" /> settings should be
		/// ignored.
		/// </summary>
		[DefaultValue (false), NotifyParentProperty (true)]
		[EldevexDescription ("HighlightAttributes.IgnorePointAttributes")]
		public bool IgnorePointAttributes {
			get {
				return (flags & HighlightFlags.IgnorePointFlag) != 0;
			}
			set {
				if (value)
					flags |= HighlightFlags.IgnorePointFlag;
				else
					flags &= ~HighlightFlags.IgnorePointFlag;
			}
		}

		/// <summary>
		/// Gets or sets the transition speed between the highlighted and normal states.
		/// </summary>
		[NotifyParentProperty (true), DefaultValue (HighlightSpeed.Normal)]
		[EldevexDescription ("HighlightAttributes.Speed")]
		public HighlightSpeed Speed {
			get {
				return speedEx;
			}
			set {
				speedEx = value;
			}
		}

		/// <summary>
		/// Allows you to programmatically highlight a certain area.
		/// </summary>
		/// <param name="item"> A type that specifies what the area to highlight should be. </param>
		public void HighlightItem (object item) {
			// Clears any earlier highlight and releases its lock before the new one is shown.
			ClearHighlight (null);
			IHitTestElement hItem = item as IHitTestElement;
			if (hItem == null)
				return;

			// Point attributes are turned into a PointInteraction for their own series and point
			// so that they can be hit-tested.
			PointAttributes pa = item as PointAttributes;
			if (pa != null)
				hItem = new PointInteraction(chart, pa.Series, pa.Point, true, false);

			((IHighlightManager)this).ShowHighlightedObject (hItem, MouseButtons.Left);
			((IHighlightManager)this).Lock (1);
		}

		/// <summary>
		/// Allows you to programmatically remove the highlight currently in effect.
		/// </summary>
		/// <param name="sender"> The currently highlighted element. </param>
		public void ClearHighlight (object sender) {
			RemoveHighlight (sender, true);
		}

		#region Nested Types

		/// <summary>
		/// The low bits share the three-bit range that is copied into mode; the higher bits are
		/// internal state.
		/// </summary>
		[System.FlagsAttribute()]
		private enum HighlightFlags : int {
			Dimmed2 = 2,
			UrlFlag = 4,
			Active = 0x100,
			Ignored = 0x200,
			Hovered = 0x400,
			Enabled2 = 0x800,
			ModeApplied = 0x1000,
			IgnorePointFlag = 0x2000,
			/// <summary>
			/// Only these bits are saved; Ignored, Hovered, UrlFlag and ModeApplied are runtime
			/// state.
			/// </summary>
			PersistedMask = IgnorePointFlag | Enabled2 | Active | Dimmed2,
			DefaultFlags = Enabled2 | Active | Dimmed2
		}

		#endregion
	}
}
#pragma warning restore
