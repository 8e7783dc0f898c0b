/*
 * Saves and loads the chart's persisted state through one IPersistBase object, with each Serialize
 * method serving both directions according to its saving flag. Most of these methods also switch
 * between a legacy layout of named flags and names and a current layout that stores whole objects.
 * On load, the flags end in SetChartStyles, and the layout method re-links the command collection
 * to both toolbars only after every bar and the frame have been read. Two helpers remove an
 * attribute code from all attribute sets and collect the axes of every pane.
 */
namespace DravoTec.WinForms
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Runtime.Serialization;
	using System.Windows.Forms;

	using DravoTec.WinForms.Internal;

	public partial class Chart : Control, IDeserializationCallback, IFrameClient, IAdornmentHost, IContainerX, IDualData, IDataAmbient, IPaintDCHost, IPersistable, ISerializable, ISupportInitialize, IChartComponent
	{
		// ================================================= //

		void SerializeFlags(bool saving, Internal.IPersistBase persist, bool legacyFormat)
		{
			ChartStyles styles;

			styles = this.chartStyles;
			if (!legacyFormat) {
				// Each Serialize result is assigned back, so one line writes the field when saving
				// and replaces it when loading; allowChanges is set directly here, while styles
				// waits for the load check below.
				this.allowChanges = (AllowChanges)persist.Serialize("AllowChanges", this.allowChanges, AllowChanges.Default);
				styles = (ChartStyles)persist.Serialize("ExtraStyle", this.chartStyles, ChartStyles.Default);
			}
			else {
				// The legacy layout stores single bits as named booleans, so the enum becomes a
				// uint mask and each SerializeFlag call handles one bit and returns the updated
				// mask; bits without a name keep their current value.
				uint con = (uint)(int)this.allowChanges;
				con = PersistenceHelper.SerializeFlag(persist, "AllowDrag", con, 1u, false, true);
				this.allowChanges = (AllowChanges)con;
				con = (uint)(int)styles;
				con = PersistenceHelper.SerializeFlag(persist, "CrossHairs", con, 65536u, false, true);
				con = PersistenceHelper.SerializeFlag(persist, "ContextMenus", con, 262144u, true, true);
				con = PersistenceHelper.SerializeFlag(persist, "ToolTips", con, 131072u, true, true);
				con = PersistenceHelper.SerializeFlag(persist, "Monochrome", con, 512u, false, true);

				styles = (ChartStyles)(int)con;
			}

			// Styles are applied only on load, through SetChartStyles, so saving leaves
			// chartStyles untouched.
			if (!saving) {
				this.SetChartStyles(styles);
			}
		}


		void SerializeStringTable(bool saving, Internal.IPersistBase persist)
		{
			string _s;
			string _k;

			bool _ht_exists;
			_ht_exists = this.propertyTable != null;
			// The presence flag is written when saving and read when loading, so the key/value
			// loop runs only if a table existed when the data was saved.
			persist.Serialize("StringTable", ref _ht_exists, false);

			if (_ht_exists) {
				if (saving) {
					foreach (string _x in this.propertyTable.Keys) {
						_k = _x;
						persist.Serialize("Key", ref _k);
						_s = (string)this.propertyTable[_x];
						persist.Serialize("Value", ref _s);
					}

					// us terminator since we don't know how many entries its going to have
					_k = string.Empty;
					persist.Serialize("Key", ref _k);
				}
				else {
					_s = string.Empty;
					_k = string.Empty;

					for (;;) {
						persist.Serialize("Key", ref _k);
						if (_k == null || _k.Length == 0) {
							break;
						}

						persist.Serialize("Value", ref _s);
						// Loaded pairs go through SetMessageText instead of into propertyTable
						// directly.
						this.SetMessageText(_k, _s);
					}
				}
			}
		}

		void SerializePalette(bool saving, Internal.IPersistBase persist, bool legacyFormat)
		{
			string _pc;

			if (legacyFormat) {
				_pc = this.palette.Name;

				// A palette named "Default" is not written in the legacy layout, and a null name
				// read back is turned into "Default", so both cases restore the same palette.
				if (saving && _pc == "Default") {
					return;
				}

				persist.Serialize("Palette", ref _pc);

				if (saving) {
					return;
				}

				if (_pc == null) {
					_pc = "Default";
				}

				this.palette = new Internal.Palette(_pc);
				return;
			}

			// On load, Serialize receives a new Palette instead of the current one.
			if (!saving) {
				this.palette = new Internal.Palette();
			}

			this.palette = (Internal.Palette)persist.Serialize("Palette", this.palette, null, ObjFlags.None);
		}

		void SerializeExtensions(bool saving, Internal.IPersistBase persist, bool legacyFormat)
		{
			if (saving) {
				persist.Serialize("Extensions", this.extensionCollection, "ExtensionCollection", ObjFlags.None);
				return;
			}

			EventHandler handler = null;
			bool hooked = false;

			// For a legacy load, persist's object-creation handler is swapped for the collection's
			// handler and handed to the collection, then restored after the read; other loads call
			// ResetState first.
			if (legacyFormat && this.extensionCollection != null) {
				handler = persist.CreateObjectDelegate;
				hooked = true;

				this.extensionCollection.CreateObjectDelegate = handler;
				persist.CreateObjectDelegate = new EventHandler(this.extensionCollection.OnCreateSerializedObject);
			}
			else {
				this.ResetState(ChartAction.l);
			}

			this.extensionCollection = (ExtensionCollection)persist.Serialize("Extensions", this.extensionCollection, "ExtensionCollection", ObjFlags.None);

			if (hooked) {
				persist.CreateObjectDelegate = handler;
			}
		}

		private void SerializeLayout(bool saving, Internal.IPersistBase persist, bool legacyFormat)
		{
			CommandCollection prev_commands;

			if (!legacyFormat) {
				prev_commands = this.commands;
				this.commands = (CommandCollection)persist.Serialize(null, this.commands, "CommandCollection", ObjFlags.None);

				if (!saving && this.commands != null) {
					// The second argument is true when loading returned a different
					// CommandCollection object than before.
					this.InitializeCommands(true, prev_commands != this.commands, true);
				}
			}

			this.toolBar = (ToolBar)persist.Serialize("ToolBar", this.toolBar, "ToolBar", ObjFlags.None);
			this.secondaryToolBar = (ToolBar)persist.Serialize("MenuBar", this.secondaryToolBar, "ToolBar", ObjFlags.None);
			this.legendBox = (LegendBox)persist.Serialize("LegendBox", this.legendBox, "LegendBox", ObjFlags.None);

			// When this FileContents bit is set, no DataGrid entry is read or written and dataGrid
			// keeps its value.
			if ((persist.FileContents & 0x800000) == 0) {
				this.dataGrid = (DataGrid)persist.Serialize("DataGrid", this.dataGrid, "DataGrid", ObjFlags.None);
			}

			if (legacyFormat) {
				if (saving) {
					persist.Serialize("Border", this.frame.Border, null, (ObjFlags)64);
					persist.Serialize("Background", this.frame.Background, null, (ObjFlags)64);
				}
				else {
					Internal.IAdornment between = (Internal.IAdornment)persist.Serialize("Border", this.frame.Border, null, (ObjFlags)64);
					// On a legacy load, a null adornment replaces the existing one only when bit 1
					// of persist.Flags is clear.
					if (between != null || ((int)persist.Flags & 1) == 0) {
						this.frame.Border = between;
					}

					between = (Internal.IAdornment)persist.Serialize("Background", this.frame.Background, null, (ObjFlags)64);
					if (between != null || ((int)persist.Flags & 1) == 0) {
						this.frame.Background = between;
					}

					this.ShowDockableBar(this.toolBar);
					this.ShowDockableBar(this.secondaryToolBar);
					this.ShowDockableBar(this.legendBox);
					this.ShowDockableBar(this.dataGrid);
				}
			}
			else {
				if (!saving) {
					// SyncFrameControl(false) runs before the whole frame object is replaced.
					this.SyncFrameControl(false);
				}

				this.frame = (Internal.DockableFrame)persist.Serialize(null, this.frame, null, ObjFlags.None);
			}

			if (!saving) {
				this.InitializeCommands(false, false, false);
				// Linking happens after every bar is loaded; only the secondary bar is passed
				// true.
				BarVisibilityHelper.LinkBar(this.commands, this.toolBar, false, this.InteractiveImage);
				BarVisibilityHelper.LinkBar(this.commands, this.secondaryToolBar, true, this.InteractiveImage);
			}
		}

		void ShowDockableBar(Internal.IDockableBar bar)
		{
			if (bar != null) {
				if (bar.Frame != null) {
					// A bar already in a frame gets its own Visible value assigned again, which
					// runs the setter once more; a bar without a frame is added instead.
					bar.Visible = bar.Visible;
				}
				else {
					this.AddDockableBar(bar);
				}
			}
		}
		
		/// <summary>
		/// Strips the code from the series and point sets and clears its multi flag globally;
		/// returns true only when both sets are null and conditionalAttributes is null or empty.
		/// </summary>
		internal bool RemoveAttribute(Internal.AttributeCode code)
		{
			if (this.seriesAttributes != null) {
				this.seriesAttributes.RemoveAttributeFromAll(code);
			}

			if (this.pointAttributes != null) {
				this.pointAttributes.RemoveAttributeFromAll(code);
			}

			this.globalAttributes.MultiMask &= ~Internal.AttributesBase.AttributeCodeToMultiFlag(code);

			if (this.pointAttributes != null || this.seriesAttributes != null) {
				return false;
			}

			if (this.conditionalAttributes == null) {
				return true;
			}

			return this.conditionalAttributes.Count == 0;
		}

		internal Axis[] GetAllAxes(bool includeAxesX)
		{
			ArrayList arrayList = new ArrayList();

			// Axes come pane by pane in collection order, and axesX is appended last when
			// requested; the caller receives a new array.
			foreach (Pane p in this.panes) {
				arrayList.AddRange(p.Axes);
			}

			if (includeAxesX) {
				arrayList.AddRange(this.axesX);
			}

			Axis[] axes = new Axis[arrayList.Count];
			arrayList.CopyTo(axes);

			return axes;
		}
	}
}
