/*
 * Keeps a chart's command collection (its menu and toolbar commands) in step with the chart, and
 * carries out those commands. Attach must run first: it stores the chart both as `Chart` and as
 * `IAmbient`, and subscribes to the CommandEvent, MeasureItem and DrawItem events.
 * UpdateCommandStates refreshes the checked and enabled flags for the areas named in its
 * RepaintFlags. OnCommandEvent2 first passes each event through RouteCommand, then to the target
 * UI object or to ExecuteCommand. ExecuteCommand hands any id it does not handle to
 * ExecuteStandardCommand, which covers the file, print and dialog commands. The compactRates array
 * is read both when updating states and when compacting, so a submenu position means the same rate
 * in both places.
 */
namespace DravoTec.WinForms {
	using System;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.IO;
	using System.Security;
	using System.Windows.Forms;
	using DravoTec.WinForms.Internal;
	
	internal class CommandController
	{
	
	internal const CommandId CustomCommandOne = (CommandId)29951;
	internal const CommandId CustomCommandTwo = (CommandId)29952;
	/// <summary>
	/// Degrees added to or subtracted from a 3D angle on each rotate command; holding Shift
	/// subtracts instead of adds.
	/// </summary>
	private const int RotationStep = 15;	
	
	private Chart chart;
	private IAmbient ambient;
	/// <summary>
	/// When true, the next routed command clears the chart's highlight lock and resets this flag to
	/// false.
	/// </summary>
	internal bool userCommandPending = false;

	/// <summary>
	/// Compaction rates listed by submenu position. Position 0 undoes compaction; any other
	/// position is passed to Data.Compact. UpdateCommandStates checks command 119 plus the position
	/// of the first rate that is at least CompactedBy; for example, CompactedBy 10 selects 30 at
	/// position 3, so command 122 is checked.
	/// </summary>
	private double[] compactRates = new double[]{0, 1, 7, 30, 90, 365};
	
	internal CommandController() { }

	/// <summary>
	/// Every other member reads the two fields set here, so this must run before any of them.
	/// </summary>
	internal void Attach(Chart chart) {
	this.chart = chart;
	this.ambient = chart;
	ICommandCollection commands;
	commands = this.chart.Commands;
	commands.CommandEvent += new CommandEventHandler(this.OnCommandEvent2);
	commands.MeasureItem += new MeasureItemCmdEventHandler(this.OnMeasureItem);
	this.AttachDrawItem(commands);
	}

	/// <summary>
	/// Expects six consecutive command ids starting at the axis's grid id, in this order: grid,
	/// interlaced, visible, show labels, vertical, two levels. A collection index is the id minus
	/// FirstPredefined. All six are enabled only when the current gallery has the Axis property.
	/// </summary>
	internal void UpdateAxisCommands(ICommandCollection commands, bool isAxisY) {
	Axis axis;
	CommandId id;
	Command command;
	bool enabled;
	if (isAxisY) { axis = this.chart.AxisY; id = CommandId.AxisGrid; }
	else { axis = this.chart.AxisX; id = CommandId.AxisXGrid; }
	enabled = !((this.ambient.GlobalAttributes.typeProp & GalleryProp.Axis) == 0);
	command = commands.GetCommandFromIndex(id - CommandId.FirstPredefined);
	command.Checked = axis.Grids.Major.Visible;
	command.Enabled = enabled;
	id ++;
	command = commands.GetCommandFromIndex(id - CommandId.FirstPredefined);
	command.Checked = axis.Grids.Interlaced;
	command.Enabled = enabled;
	id ++;
	command = commands.GetCommandFromIndex(id - CommandId.FirstPredefined);
	command.Checked = axis.Visible;
	command.Enabled = enabled;
	id ++;
	command = commands.GetCommandFromIndex(id - CommandId.FirstPredefined);
	command.Checked = (axis.Style & AxisStyles.HideText) == 0;
	command.Enabled = enabled;
	id ++;
	command = commands.GetCommandFromIndex(id - CommandId.FirstPredefined);
	// Checked for any label angle other than zero, not only for vertical labels.
	command.Checked = !(axis.LabelAngle == 0);
	command.Enabled = enabled;
	id ++;
	command = commands.GetCommandFromIndex(id - CommandId.FirstPredefined);
	command.Checked = !((axis.Style & AxisStyles.Show2Levels) == 0);
	command.Enabled = enabled;
	id ++;
	}
	
	/// <summary>
	/// The bar may be null; callers pass null when the chart does not serialize that bar. Writes
	/// the visibility into the command's Checked flag and returns it.
	/// </summary>
	internal static bool SetBarChecked(ICommandCollection commands, IDockableBar bar, CommandId id) {
	Command command = commands.GetCommandFromIndex(id - CommandId.FirstPredefined);
	bool visible = BarVisibilityHelper.IsVisible(bar);
	command.Checked = visible;
	return visible;
	}

	/// <summary>
	/// Does nothing unless ShouldSerializeCommands is true. Each flag group refreshes only its own
	/// commands. The numbers below are raw positions in the collection, that is, offsets from
	/// FirstPredefined.
	/// </summary>
	internal void UpdateCommandStates(RepaintFlags flags) {
	Command command;
	ICommandCollection commands;
	Gallery gallery;
	int index;
	bool axisEnabled;
	bool allowed;
	if (!(this.chart.ShouldSerializeCommands())) return;
	CommandCollection collection = this.chart.Commands;
	commands = collection;
	if ((flags & RepaintFlags.Data) != 0) {
	gallery = this.ambient.GlobalAttributes.gallery;
	// Gallery values up to 20 are mapped by the helper. Larger values are looked up as command
	// ids, and a lookup result of -1 leaves nothing checked.
	if ((int) gallery <= 20) {
	command = BarVisibilityHelper.GetGalleryCommand(commands, gallery);
	}
	else {		
		index = commands.GetCommandIndexFromID((int) this.ambient.GlobalAttributes.gallery);
		if (index != -1) { command = commands.GetCommandFromIndex(index); }
		else { command = null; }
	}
	if (command != null) command.Checked = true;
	}
	axisEnabled = (!((this.ambient.GlobalAttributes.typeProp & GalleryProp.Axis) == 0));
	if ((flags & RepaintFlags.PropsChanged) != 0) {
	command = commands.GetCommandFromIndex(25);
	command.Enabled = this.chart.IsChangeAllowed(AllowChanges.Fonts);
	// The Clipboard permission enables command 17, and the Print permission enables the four
	// commands 2, 3, 104 and 4.
	allowed = this.chart.IsChangeAllowed(AllowChanges.Clipboard);
	command = commands.GetCommandFromIndex(17);
	command.Enabled = allowed;
	allowed = this.chart.IsChangeAllowed(AllowChanges.Print);
	command = commands.GetCommandFromIndex(2);
	command.Enabled = allowed;
	command = commands.GetCommandFromIndex(3);
	command.Enabled = allowed;
	command = commands.GetCommandFromIndex(104);
	command.Enabled = allowed;
	command = commands.GetCommandFromIndex(4);
	command.Enabled = allowed;
	// Radio groups are addressed as a base position plus the enum value; for example, a Stacked
	// value of 1 checks position 62. Only the selected member is set, and the others are left
	// unchanged.
	command = commands.GetCommandFromIndex(61 + (int)(this.chart.AllSeries.Stacked));
	command.Checked = true;
	command = commands.GetCommandFromIndex(64 + (int)(this.chart.AxesStyle));
	command.Checked = true;
	command = commands.GetCommandFromIndex(68 + (int)(this.ambient.GlobalAttributes.fillMode));
	command.Checked = true;
	command = commands.GetCommandFromIndex(77);
	command.Checked = this.chart.Antialiasing;
	command = commands.GetCommandFromIndex(82);
	command.Enabled = axisEnabled;
	command = commands.GetCommandFromIndex(95);
	command.Enabled = axisEnabled;
	command = commands.GetCommandFromIndex(26);
	command.Checked = this.ambient.GlobalAttributes.pointLabels.visible;
	// A bar the chart does not serialize is passed as null.
	CommandController.SetBarChecked(commands, this.chart.ShouldSerializeToolBar() ? this.chart.ToolBar : null, CommandId.ToolBar);
	CommandController.SetBarChecked(commands, this.chart.ShouldSerializeMenuBar() ? this.chart.MenuBar : null, CommandId.MenuBar);
	CommandController.SetBarChecked(commands, this.chart.ShouldSerializeDataGrid() ? this.chart.DataGrid : null, CommandId.DataGrid);
	CommandController.SetBarChecked(commands, this.chart.ShouldSerializeLegendBox() ? this.chart.LegendBox : null, CommandId.LegendBox);
	command = commands.GetCommandFromIndex(76);
	command.Enabled = this.chart.Personalize.CanRestore;
	command = commands.GetCommandFromIndex(75);
	command.Enabled = this.chart.Personalize.Enabled;
	command = commands.GetCommandFromIndex(74);
	command.Enabled = this.chart.Personalize.Enabled;
	command = commands.GetCommandFromIndex(10);
	command.Enabled = this.chart.IsChangeAllowed(AllowChanges.Titles) && (this.chart.Titles.Count == 0 || !this.chart.Titles[0].RichText);
	// Commands 97 and 98 are hidden on every PropsChanged refresh.
	command = commands.GetCommandFromIndex(97);
	((ICommand) command).State = CommandStates.Hide;
	command = commands.GetCommandFromIndex(98);
	((ICommand) command).State = CommandStates.Hide;
	}
	if ((flags & RepaintFlags.Axes) != 0) {
	this.UpdateAxisCommands(commands, true);
	this.UpdateAxisCommands(commands, false);
	// The compaction radio group is updated only for date labels. If CompactedBy is larger than
	// every rate, selected stays 0 and position 119 is checked.
	if (this.chart.AxisX.LabelsFormat.IsDate) {
		double compactedBy = this.chart.Data.CompactedBy;
		int selected = 0;
		for (int i = 0; i < this.compactRates.Length; i ++) {
			if (this.compactRates[i] >= compactedBy) { selected = i; break; }
		}
		command = commands.GetCommandFromIndex(119 + selected);
		command.Checked = true; 
	}
	}
	if ((flags & RepaintFlags.View3D) != 0) {
	bool enabled3D = this.chart.View3D.Enabled;
	command = commands.GetCommandFromIndex(5);
	command.Checked = enabled3D;
	command.Enabled = ((this.ambient.GlobalAttributes.typeProp & GalleryProp.No3D) == 0) && this.chart.IsChangeAllowed(AllowChanges.View3D);
	bool canRotate;
	// Rotation needs 3D on, the Rotate permission, and a gallery that allows both 3D and a 3D
	// view. Commands 80 and 79 additionally require Rotated to be true.
	if (enabled3D && this.chart.IsChangeAllowed(AllowChanges.Rotate)) {
		canRotate = ((this.ambient.GlobalAttributes.typeProp & (GalleryProp.No3D | GalleryProp.No3DView)) == 0);
	}
	else {
		canRotate = false;
	}
	command = commands.GetCommandFromIndex(81);
	command.Enabled = canRotate;
	command.Checked = this.chart.View3D.Rotated;
	canRotate &= this.chart.View3D.Rotated;
	command = commands.GetCommandFromIndex(80);
	command.Enabled = canRotate;
	command = commands.GetCommandFromIndex(79);
	command.Enabled = canRotate;
	command = commands.GetCommandFromIndex(7);
	command.Checked = this.chart.View3D.Cluster;
	command.Enabled = enabled3D && (this.ambient.GlobalAttributes.typeProp & (GalleryProp.MustCluster | GalleryProp.NoCluster)) == 0;
	}
	// Zoom depends on both 3D and property state, so either flag refreshes it. It is disabled
	// while the view is rotated.
	if ((flags & (RepaintFlags.View3D | RepaintFlags.PropsChanged)) != 0) {
	command = commands.GetCommandFromIndex(8);
	command.Enabled = (axisEnabled || (this.ambient.GlobalAttributes.typeProp & GalleryProp.ForcesZoom) != 0) && !(this.chart.View3D.Rotated);
	command.Checked = this.chart.Zoom;
	}
	}

	/// <summary>
	/// Returns true when the event has been fully consumed. `changed` starts true. Notifications
	/// other than DefaultResponse return false with `changed` false, so the caller still dispatches
	/// them, for example palette sizing. Ids above 30207 only save the default personalization. Ids
	/// below FirstPredefined go to OnUserCommand and are consumed. Predefined ids go to
	/// OnInternalCommand and continue unless it sets Handled.
	/// </summary>
	internal bool RouteCommand(CommandsEventArgs args, out bool changed) {
	CommandUIEventArgs uiArgs;
	changed = true;
	if (args.nNotify != CommandEventNotify.DefaultResponse) { changed = false; return false; }
	if (this.userCommandPending) {
	this.chart.ClearHighlightLock(false);
	this.userCommandPending = false;
	}
	if (args.nID > 30207) {
	this.chart.SaveDefaultPersonalization();
	return false;
	}
	uiArgs = new CommandUIEventArgs(args.nID, args.nID2, args.uiObject);
	if (args.nID < (int) CommandId.FirstPredefined) {
	this.chart.OnUserCommand(uiArgs);
	return true;
	}
	this.chart.OnInternalCommand(uiArgs);
	if (uiArgs.Handled) return true;
	this.chart.SaveDefaultPersonalization();
	return false;
	}

	internal void OnCommandEvent2(object sender, CommandsEventArgs args) {
	bool changed;
	IUIObject target = args.uiObject;
	if (this.RouteCommand(args, out changed)) return;
	// With no target, or when the target is the draw window, the chart executes the command
	// directly. Otherwise the target handles it first and must set bContinue back to true for the
	// chart to run it as well. RaiseChangedByUser fires only if no step cleared `changed`.
	if (target == null || target == this.chart.DrawWindow) {
		this.ExecuteCommand(sender, args, ref changed);
	}
	else {
		args.bContinue = false;
		target.OnCommandEvent(sender, args, ref changed);
		if (args.bContinue) this.ExecuteCommand(sender, args, ref changed);
	}
	if (changed) this.chart.RaiseChangedByUser();
	}

	/// <summary>
	/// Toggles or sets chart properties; in radio groups subId is the chosen item. Ids not matched
	/// here fall through to ExecuteStandardCommand, and `changed` stays true unless a case clears
	/// it.
	/// </summary>
	internal void ExecuteCommand(object sender, CommandsEventArgs args, ref bool changed) {
	CommandId id = (CommandId) args.nID;
	int subId = args.nID2;
	switch (id) {
		case CommandId.Show3D:
			this.chart.View3D.Enabled = !(this.chart.View3D.Enabled);
		return;

		case CommandId.Cluster:
			this.chart.View3D.Cluster = !(this.chart.View3D.Cluster);
		return;

		case CommandId.Zoom:
			this.chart.Zoom = !(this.chart.Zoom);
		return;

		case CommandId.DataGrid:
			this.chart.DataGrid.Visible = !(this.chart.DataGrid.Visible);
		return;

		case CommandId.ToolBar:
			this.chart.ToolBar.Visible = !(this.chart.ToolBar.Visible);
		return;

		case CommandId.MenuBar:
			this.chart.MenuBar.Visible = !(this.chart.MenuBar.Visible);
		return;

		case CommandId.LegendBox:
			this.chart.LegendBox.Visible = !(this.chart.LegendBox.Visible);
		return;

		case CommandId.PointLabels:
			this.chart.AllSeries.PointLabels.Visible = !(this.chart.AllSeries.PointLabels.Visible);
		return;

		case CommandId.Gallery:
			// Gallery and Color can arrive here with other notifications as well, so they act only
			// on DefaultResponse.
			if (args.nNotify == CommandEventNotify.DefaultResponse) this.chart.ApplyGalleryIndex(-1, subId);
		return;

		case CommandId.Color:
			if (args.nNotify == CommandEventNotify.DefaultResponse) this.chart.BackColor = this.ambient.GetPaletteColor(subId);
		return;

		case CommandId.Line:
			this.chart.ApplyGalleryIndex(-1, 29481 + subId);
		return;

		case CommandId.StackedNo:
			this.chart.AllSeries.Stacked = (Stacked)subId;
		return;

		case CommandId.AxesNone:
			this.chart.AxesStyle = (AxesStyle)subId;
		return;
		
		case CommandId.FillModeSolid:
			this.chart.AllSeries.FillMode = (FillMode)subId;
		return;
		
		case CommandId.LoadPersonalized:
			this.chart.Personalize.Load();
		return;
		
		// Saving a personalization is not reported as a user change.
		case CommandId.SavePersonalized:
			this.chart.Personalize.Save();
			changed = false;
		return;
		
		case CommandId.RestoreDefaults:
			this.chart.Personalize.RestoreDefault();
		return;

		case CommandId.Antialiasing:
			this.chart.Antialiasing = !(this.chart.Antialiasing);
		return;

		// Handles three notifications. DefaultResponse applies the palette at subId. PassEvent
		// reports a grid with one column per palette and one row. EvaluateNrOfPrimitives reports
		// the palette count in nID2.
		case CommandId.PaletteSelector:
			string[] paletteNames = ((IContainerX) this.chart).PaletteNames;
			switch (args.nNotify) {
				case CommandEventNotify.DefaultResponse:
					this.chart.Palette = paletteNames[subId];
				return;

				case CommandEventNotify.PassEvent:
					args.size = new Size(paletteNames.Length, 1);
				return;

				case CommandEventNotify.EvaluateNrOfPrimitives:
					args.nID2 = paletteNames.Length;
				return;
			}
		return;

		case CommandId.RotateY: {
			int angleY = this.chart.View3D.AngleY;
			if (this.IsShiftPressed) { angleY -= RotationStep; }
			else { angleY += RotationStep; }
			this.chart.View3D.AngleY = angleY;
		}
		return;

		// Stepping jumps between 90 and 270. For example, 75 becomes 90, the next press gives 270,
		// then 285. With Shift, 270 jumps back to 90.
		case CommandId.RotateX: {
			int angleX = this.chart.View3D.AngleX;
			if (this.IsShiftPressed) {
				if (angleX == 270) { angleX = 90; }
				else { angleX -= RotationStep; }
			}
			else {
				if (angleX == 90) { angleX = 270; }
				else { angleX += RotationStep; }
			}
			this.chart.View3D.AngleX = angleX;
		}
		return;

		case CommandId.View3D:
			this.chart.View3D.Rotated = !(this.chart.View3D.Rotated);
		return;

		case CommandId.AxisGrid:
		case CommandId.AxisInterlaced:
		case CommandId.AxisVisible:
		case CommandId.AxisShowLabels:
		case CommandId.AxisVertical:
		case CommandId.Axis2Levels:
			((IUIObject) this.chart.AxisY).OnCommandEvent(sender, args, ref changed);
		return;
	   
		case CommandId.AxisXGrid:
		case CommandId.AxisXInterlaced:
		case CommandId.AxisXVisible:
		case CommandId.AxisXShowLabels:
		case CommandId.AxisXVertical:
		case CommandId.AxisX2Levels:
			// Rewrites nID to the matching Y-axis id at the same offset, so the axis object
			// handles only one set of ids; for example, AxisXVisible becomes AxisVisible. The
			// rewritten id stays in args after the call returns.
			args.nID = ((int) id - (int) CommandId.AxisXGrid + (int) CommandId.AxisGrid);
			((IUIObject) this.chart.AxisX).OnCommandEvent(sender, args, ref changed);
		return;

		case CommandId.Zoom100:
			this.chart.Zoom = false;
		return;

		case CommandId.Zoom150:
			this.chart.ZoomToPercentage(150);
		return;

		case CommandId.Zoom200:
			this.chart.ZoomToPercentage(200);
		return;

		case CommandId.Zoom400:
			this.chart.ZoomToPercentage(400);
		return;

		// subId 0 undoes compaction. Any other subId indexes compactRates, for example 2 compacts
		// by 7, so it must be below the array length.
		case CommandId.CompactNone:
			if (subId == 0) this.chart.Data.UndoCompact();
			else this.chart.Data.Compact(this.compactRates[subId]);
		return;
	}
	this.ExecuteStandardCommand(args, ref changed);
	}

	/// <summary>
	/// Only the palette selector gets a custom item size, 90 by 20 logical units scaled to the
	/// screen.
	/// </summary>
	internal void OnMeasureItem(object sender, MeasureItemCmdEventArgs args) {
	CommandId id = (CommandId) args.Index;
	if (id != CommandId.PaletteSelector) return;
	args.ItemWidth = ScaleInfoBase.LogicalToScreen(90);
	args.ItemHeight = ScaleInfoBase.LogicalToScreen(20);
	}

	/// <summary>
	/// Handles the file, print and dialog commands. Most clear `changed` because they do not alter
	/// the chart. Security and invalid-printer exceptions become message boxes, and ids not matched
	/// here are ignored.
	/// </summary>
	private void ExecuteStandardCommand(CommandsEventArgs args, ref bool changed) {
	CommandId id = (CommandId) args.nID;
	switch (id) {
		case CommandId.FirstPredefined:
			this.ImportData();
		return;

		case CommandId.ExportFile:
			changed = false;
			this.ExportData();
		return;

		case CommandId.Print:
			changed = false;
			try {
			this.chart.Printer.Print();
			}
			catch (SecurityException ex) {
			this.ShowPermissionError(ex);
			}
			catch (InvalidPrinterException ex) {
			this.chart.ShowMessage(ex.Message, null);
			}
		return;

		case CommandId.PrintDialog:
			changed = false;
			try {
			this.chart.Printer.PrintDialog();
			}
			catch (SecurityException ex) {
			this.ShowPermissionError(ex);
			}
		return;

		case CommandId.PageSetup:
			try {
			this.chart.Printer.PageSetup();
			}
			catch (InvalidPrinterException ex) {
			this.chart.ShowMessage(ex.Message, null);
			}
		return;

		case CommandId.PrintPreview:
			changed = false;
			try {
			this.chart.Printer.PrintPreview();
			}
			catch (InvalidPrinterException ex) {
			this.chart.ShowMessage(ex.Message, null);
			}
		return;

		case CommandId.Rotate:
		case CommandId.Options:
			changed = false;
			((IAmbient) this.chart).ShowPropertiesDialog(null, 0);
		return;

		case CommandId.EditTitle:
			changed = false;
			// Creates a title first if there is none, so Titles[0] can be edited.
			if (this.chart.Titles.Count == 0) {
			this.chart.Titles.Add(new TitleDockable());
			}
			this.chart.Titles[0].BeginEdit();
		return;

		case CommandId.AxesOptionsDialog:
			// `changed` stays true only if the dialog returns true.
			if (!((IAmbient) this.chart).ShowPropertiesDialog(null, 2)) changed = false;
		return;
		
		case CommandId.ExportBitmap:
			this.ExportBitmap(ref changed);
		return;
		
		// If metafile export raises a SecurityException, bitmap export is tried instead.
		case CommandId.ExportMetafile:
			changed = false;
			try {
			this.chart.Export(FileFormat.Metafile);
			}
			catch (SecurityException) {
			this.ExportBitmap(ref changed);
			}
		return;

		case CommandId.ExportData:
			changed = false;
			try {
			this.chart.Export(FileFormat.Text);
			}
			catch (SecurityException ex) {
			this.ShowPermissionError(ex);
			}
		return;
		
		case CommandId.Font:
			this.chart.Font = PersistenceHelper.EditFont(this.chart.Font, ref changed);
		return;
	}
	}

	/// <summary>
	/// Clears `changed` and shows the permission message if the export raises a SecurityException.
	/// </summary>
	private void ExportBitmap(ref bool changed) {
	changed = false;
	try {
	this.chart.Export(FileFormat.Bitmap);
	}
	catch (SecurityException ex) {
	this.ShowPermissionError(ex);
	}
	}
	
	/// <summary>
	/// The exception text is not shown; the message comes from the string table.
	/// </summary>
	internal void ShowPermissionError(Exception exception) {
	this.chart.ShowMessage(this.ambient.GetStringFromTable("NoPermission"), null);
	}

	internal void OnDrawItem(object sender, DrawItemCmdEventArgs args) {
	CommandId id = (CommandId) args.Index;
	switch (id) {
		case CommandId.Color:
		case CommandId.TextColor:
		case CommandId.ColorCombo:
		case CommandId.ColorSelector:
			this.DrawPaletteItem(args, id);
		return;

		case CommandId.PaletteSelector:
			this.DrawPaletteSelector(args);
		return;
	}
	}

	/// <summary>
	/// Draws a color swatch. It is square unless the id is ColorCombo, and shrunk by 3 logical
	/// pixels on each side. A disabled item is filled transparent with a dark border. In the combo
	/// edit area it shows the current target's back or text color, or the ARGB in Param when there
	/// is no sub index.
	/// </summary>
	internal void DrawPaletteItem(DrawItemCmdEventArgs args, CommandId id) {
	Rectangle bounds = args.Bounds;
	int subIndex = args.SubIndex;
	IAmbient ambient = this.ambient;
	Color color = ambient.GetPaletteColor(subIndex < 0 ? 0 : subIndex);
	IUIObject drawWindow = this.chart.DrawWindow.CurrentTarget();
	if (id != CommandId.ColorCombo) bounds.Width = bounds.Height;
	int inflate = -ScaleInfoBase.LogicalToScreen(3);
	bounds.Inflate(inflate, inflate);
	bool disabled = (args.State & DrawItemCmdState.Disabled) != 0;
	if (disabled) {
		color = Color.Transparent;
	}
	else if ((args.State & DrawItemCmdState.ComboBoxEdit) != 0) {
		if (id == CommandId.Color) color = (Color) drawWindow.GetValue(UIValue.BackColor);
		else if (id == CommandId.TextColor) color = (Color) drawWindow.GetValue(UIValue.TextColor);
		else if (subIndex < 0) color = Color.FromArgb(args.Param);
	}
	Pen pen;
	if (disabled) {
		pen = SystemPens.ControlDark;
	}
	else {
		pen = new Pen(SystemColors.InactiveBorder);
	}
	Brush brush = new SolidBrush(color);
	args.Graphics.FillRectangle(brush, bounds);
	args.Graphics.DrawRectangle(pen, bounds);
	// Only the pen created here is disposed; the system pen is left alone.
	if (!disabled) pen.Dispose();
	brush.Dispose();
	}
	
	internal void DrawPaletteSelector(DrawItemCmdEventArgs args) {
	// The edit area of the combo box is not drawn; only list entries show a palette preview.
	if ((args.State & DrawItemCmdState.ComboBoxEdit) != 0) return;
	PersistenceHelper.DrawColorPalette(args.Graphics, args.Bounds, ((IContainerX) this.chart).PaletteNames[args.SubIndex], (args.State & DrawItemCmdState.Selected) != 0); 
	}

	/// <summary>
	/// FilterIndex is 1-based, so filter 1 maps to formats[0], which keeps FileFormat's default
	/// value, and filters 2 and 3 give Text and Xml. Read errors are shown as messages, and the
	/// stream is closed afterwards.
	/// </summary>
	internal void ImportData() {
	OpenFileDialog dialog = new OpenFileDialog();
	dialog.Filter = this.ambient.GetStringFromTable("ImportFilter");
	if (dialog.ShowDialog() == DialogResult.OK) {
		FileFormat[] formats = new FileFormat[3];
		formats[1] = FileFormat.Text;
		formats[2] = FileFormat.Xml;
		Stream stream = dialog.OpenFile();
		try {
			this.chart.Import(formats[dialog.FilterIndex - 1], stream);
		}
		catch (Exception ex) {
			this.chart.ShowMessage(this.ambient.GetStringFromTable("ErrRead"), ex.Message);
		}
		stream.Close();
	}
	}

	/// <summary>
	/// The filter-to-format mapping follows ImportData, extended with Bitmap and Metafile for
	/// filters 4 and 5. Write errors are shown, and the stream is closed.
	/// </summary>
	internal void ExportData() {
	SaveFileDialog dialog = new SaveFileDialog();
	dialog.Filter = this.ambient.GetStringFromTable("ExportFilter");
	if (dialog.ShowDialog() == DialogResult.OK) {
		FileFormat[] formats = new FileFormat[5];
		formats[1] = FileFormat.Text;
		formats[2] = FileFormat.Xml;
		formats[3] = FileFormat.Bitmap;
		formats[4] = FileFormat.Metafile;
		Stream stream = dialog.OpenFile();
		try {
			this.chart.Export(formats[dialog.FilterIndex - 1], stream);
		}
		catch (Exception ex) {
			this.chart.ShowMessage(this.ambient.GetStringFromTable("ErrWrite"), ex.Message);
		}
		stream.Close();
	}
	}
	
	private void AttachDrawItem(ICommandCollection commands) {
	commands.DrawItem += new DrawItemCmdEventHandler(this.OnDrawItem);
	}
	
	/// <summary>
	/// Reads the live keyboard state, so it reflects Shift at the moment the command runs.
	/// </summary>
	private bool IsShiftPressed {
		get { return ((Control.ModifierKeys & Keys.Shift) != Keys.None); }
	}
	}
}
