namespace DravoTec.WinForms {
	using System;
	using System.Globalization;
	using System.Resources;
	using DravoTec.WinForms.Internal;

	/// <summary>
	/// Creates the chart's command set from the command resources ("Commands" set: the command
	/// records, their texts and the image strip), adds the gallery commands, links the tool and menu
	/// bars to the set and answers which command or bar is checked.
	/// </summary>
	internal static class BarVisibilityHelper {
		/// <summary>Gallery commands 29481..29500 stand for Gallery 1..20 (Chart.ApplyGalleryIndex).</summary>
		internal const int FirstGalleryCommand = 29481;
		/// <summary>The parent of the bars' show/hide commands; an extension adds its tool bar's entry under it.</summary>
		internal const int ToolbarsCommand = 29478;
		const int BuiltInGalleryCount = 20;
		/// <summary>Ids handed to extensions (their galleries and merged commands) follow the gallery commands.</summary>
		internal const int FirstReservedCommand = FirstGalleryCommand + BuiltInGalleryCount;
		const int ImageWidth = 16;

		static readonly int[] toolBarCommands = {
			(int)CommandId.Gallery, (int)CommandId.Color, -1,
			(int)CommandId.Show3D, (int)CommandId.Rotate, (int)CommandId.Zoom, -1,
			(int)CommandId.LegendBox, (int)CommandId.DataGrid, -1,
			(int)CommandId.Options, (int)CommandId.ExportFile, (int)CommandId.Print };
		static readonly int[] menuBarCommands = {
			(int)CommandId.Gallery, (int)CommandId.StackedNo, (int)CommandId.AxesNone,
			(int)CommandId.FillModeSolid, (int)CommandId.PointLabels, (int)CommandId.Antialiasing };

		static ResourceSet commandResources;
		static readonly object syncRoot = new object();

		/// <summary>Loads the chart's command resources once; extensions merge theirs into a set built from them.</summary>
		internal static ResourceSet GetCommandResources() {
			if (commandResources == null) {
				lock (syncRoot) {
					if (commandResources == null)
						commandResources = Chart.CreateResourceManager("Commands", null).GetResourceSet(CultureInfo.InvariantCulture, true, true);
				}
			}
			return commandResources;
		}

		internal static void CreateCommands(Chart chart, bool showToolBar, bool showMenu) {
			CommandCollection commands = chart.Commands;
			ICommandCollection cmds = commands;
			ResourceSet rs = GetCommandResources();
			byte[] data = Convert.FromBase64String(rs.GetString("Commands"));
			int count = BitConverter.ToInt32(data, 0);
			cmds.Init(rs, ImageWidth, (int)CommandId.FirstPredefined, (int)CommandId.FirstPredefined + count - 1, FirstReservedCommand, chart);
			bool ignoreDirty = cmds.IgnoreDirty;
			cmds.IgnoreDirty = true;
			bool fresh = cmds.GetCommandIndexFromID(FirstGalleryCommand) == -1;
			if (fresh) {
				for (int g = 1; g <= BuiltInGalleryCount; g++) {
					Command command = new Command(FirstGalleryCommand + g - 1);
					((ICommand)command).Text = ((Gallery)g).ToString();
					((ICommand)command).ImageIndex = -1;
					// A picked gallery is pushed as the Gallery command with the gallery's id (PushItems).
					((ICommand)command).Style = CommandStyles.Group;
					((ICommand)command).State = CommandStates.SubItem;
					((ICommand)command).ParentIndex = cmds.GetCommandIndexFromID((int)CommandId.Gallery);
					commands.Add(command);
				}
				Command toolbars = new Command(ToolbarsCommand);
				((ICommand)toolbars).Text = "Toolbars";
				((ICommand)toolbars).ImageIndex = -1;
				commands.Add(toolbars);
			}
			cmds.IgnoreDirty = ignoreDirty;
			// The chart's command controller executes what the set raises; a new set is linked to it once.
			if (fresh)
				chart.EnsureCommandDispatcher(true);
			if (showToolBar && chart.ShouldSerializeToolBar())
				LinkBar(cmds, chart.ToolBar, false, false);
			if (showMenu && chart.ShouldSerializeMenuBar())
				LinkBar(cmds, chart.MenuBar, true, false);
		}

		/// <summary>
		/// Links a bar to the command set and gives a bar without items the default tool bar or menu
		/// bar commands (-1 is a separator).
		/// </summary>
		internal static void LinkBar(ICommandCollection commands, ToolBar bar, bool menu, bool interactive) {
			if (bar == null || commands == null)
				return;
			IToolBar toolBar = bar;
			if (toolBar.Commands != commands)
				toolBar.Commands = commands;
			if (interactive)
				commands.Interactive = true;
			if (!toolBar.HasItems) {
				toolBar.Init(menu ? menuBarCommands : toolBarCommands);
				toolBar.Dirty = false;
			}
		}

		internal static bool IsVisible(IDockableBar bar) {
			return bar != null && bar.Visible;
		}

		/// <summary>The command of a built-in gallery, or null when the set has none.</summary>
		internal static Command GetGalleryCommand(ICommandCollection commands, Gallery gallery) {
			int index = commands.GetCommandIndexFromID(FirstGalleryCommand + (int)gallery - 1);
			return index == -1 ? null : commands.GetCommandFromIndex(index);
		}

		/// <summary>
		/// Gives an extension's gallery type one reserved command id per sub-type and registers each
		/// key with the chart's extensions, so that the gallery can be chosen by id.
		/// </summary>
		internal static void AddGalleryTypeCommands(Chart chart, IGalleryType galleryType) {
			CommandCollection commands = chart.Commands;
			ICommandCollection cmds = commands;
			int numTypes = (int)galleryType.GetAttr(0, GalleryAttribute.NumTypes, 1, null);
			if (numTypes < 1)
				numTypes = 1;
			int key = cmds.ReserveCommands(numTypes);
			bool ignoreDirty = cmds.IgnoreDirty;
			cmds.IgnoreDirty = true;
			for (int j = 0; j < numTypes; j++) {
				chart.Extensions.RegisterGalleryType(key + j, galleryType, j);
				Command command = new Command(key + j);
				((ICommand)command).Text = galleryType.ToString();
				((ICommand)command).ImageIndex = -1;
				commands.Add(command);
			}
			cmds.IgnoreDirty = ignoreDirty;
		}

		/// <summary>Removes the command of an extension gallery key from the chart's command set.</summary>
		internal static void RemoveGalleryCommand(Chart chart, int key) {
			if (chart.ShouldSerializeCommands())
				((ICommandCollection)chart.Commands).Remove(key);
		}
	}
}
