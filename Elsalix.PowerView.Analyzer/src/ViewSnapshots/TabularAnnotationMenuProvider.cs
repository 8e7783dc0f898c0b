/*
 * Builds the grid's right-click menu for row annotations: coloured, captioned row ranges stored as
 * a named property of the view in the active snapshot. Each menu action wraps its change in a
 * command run by the parent view's command manager, and every command ends in AddAnnotations or
 * RemoveAnnotations, which edit the list, repaint the grid and raise SnapshotDataChanged.
 * GetFormat gives the colours for a cell. The list is fetched from the snapshot manager on every
 * access, so switching snapshots switches the annotations shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Controls.ColorPicker;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.ViewSnapshots
{
    class TabularAnnotationMenuProvider : IViewMenuProvider
    {
        [Description("Raised when StateChanged.")]
        public event EventHandler<SnapshotPropertyEventArgs> SnapshotDataChanged;
        

        readonly TabularDataView _parent;
        readonly IViewSnapshotManager _snapshotManager;
        
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr SendMessage(
            IntPtr hWnd,
            Int32 msg,
            IntPtr wParam,
            IntPtr lParam
        );

        System.Windows.Forms.DataGridView DataGridView
        {
            get { return (_parent.Control as Table).DataGridView; }
        }

        public TabularAnnotationMenuProvider(TabularDataView parent)
        {
            _parent = parent;
            _snapshotManager = parent.SnapshotManager;
            // Repaint when the snapshot changes, because the formats then come from a different
            // annotation list.
            _snapshotManager.ActiveSnapshotChanged += _snapshotManager_ActiveSnapshotChanged;
        }

        void _snapshotManager_ActiveSnapshotChanged(object sender, EventArgs e)
        {
            _parent.Control.Invalidate();
        }

        TabularAnnotationList TabularAnnotations
        {
            // Looked up each time rather than stored, so it always reflects the active snapshot;
            // the parent view's name keys the lookup.
            get { return _snapshotManager.GetViewProperty<TabularAnnotationList>(_parent.Name, "TabularAnnotation"); }
        }

        List<TabularAnnotation> Annotations
        {
            get { return TabularAnnotations.Annotations; }
        }

        public void AppendMenuItems(ToolStripItemCollection menu)
        {
            // Menu content depends on the selected rows: if no annotation overlaps them, Add is
            // offered; otherwise the first overlapping annotation gets Change colour, Change text
            // and Remove.
            var range = new DataGridViewSelectionRange(DataGridView);

            var annList = Annotations.FindAll((ann) =>
            {
                return IsIntersected(ann, range);
            });

            if (annList.Count == 0)
            {
                // The Add item has no click handler of its own; picking a colour in its picker,
                // seeded with Salmon, creates the annotation.
                var annColor = Color.Salmon;
                var item = new ToolStripMenuItem(Localization.GetString("ContextMenuAddTableAnnotation"),
                                                 Resources.TableRowSelectedHS, (EventHandler)null);
                var colorPicker = new ColorPickerMenuItem(annColor);
                colorPicker.ColorSelected += TableAddAnnotationMenu_Click;
                item.DropDownItems.Add(colorPicker);
                menu.Add(item);
            }
            else
            {
                var ann = annList[0];
                var annColor = ann.CellFormat.CellColor;

                var changeColorMenu = new ColorPickerMenu(Localization.GetString("ContextMenuChangeTableAnnotationColor"), annColor);

                var ctn = new ColorPickerMenuItem(annColor);
                // The handler closes over this annotation, so the command replaces exactly the one
                // the menu was built for.
                ctn.ColorSelected += colorPicker_ColorSelected(ann);

                changeColorMenu.DropDownItems.Add(ctn);
                menu.Add(changeColorMenu);

                var changeDescriptionMenu = new ToolStripMenuItem(
                    Localization.GetString("ContextMenuChangeTableAnnotationText"),
                    Resources.RenameFolderHS);
                var tbox = new ToolStripTextBox();
                tbox.Text = ann.Description;
                // Selecting the whole caption lets typing replace it.
                tbox.SelectionStart = 0;
                tbox.SelectionLength = ann.Description.Length;
                // The change is committed only on Enter; if the menu closes any other way, the
                // typed text is not applied.
                tbox.KeyUp += toolstripTextBox_KeyUp(tbox, ann);
                changeDescriptionMenu.DropDownItems.Add(tbox);
                menu.Add(changeDescriptionMenu);

                // Remove acts on the selection at click time and takes every overlapping
                // annotation, not just the one shown.
                menu.Add(new ToolStripMenuItem(
                    Localization.GetString("ContextMenuRemoveTableAnnotation"),
                    Resources.TableRowSelectedHS,
                    TableRemoveAnnotationMenu_Click));
            }

        }

        System.Windows.Forms.KeyEventHandler toolstripTextBox_KeyUp(ToolStripTextBox tbox, TabularAnnotation ann)
        {
            return new KeyEventHandler((sender, e) =>
            {
                if (e.KeyCode == Keys.Return)
                {
                    ChangeAnnotationText(tbox, ann);
                }
            });
        }

        /// <summary>
        /// Occurs when user done with changing annotation name.
        /// </summary>
        void ChangeAnnotationText(ToolStripTextBox tbox, TabularAnnotation ann)
        {
            // The current CellFormat is passed along, so only the caption changes.
            _parent.CommandManager.Execute(new ChangeAnnotationTextCommand(this, ann, ann.CellFormat, tbox.Text));

            // Any failure while closing the menu, such as a textbox not hosted in a
            // ContextMenuStrip, is swallowed; the command has already run by then.
            try
            {
                //close ctx menu
                var strip = (tbox.OwnerItem.Owner as ContextMenuStrip);
                strip.Close(ToolStripDropDownCloseReason.ItemClicked);
            }
            catch { }
        }

        /// <summary>
        /// Occurs when user finished with color choosing.
        /// </summary>
        /// <param name="ann">Annotation for which color is changed.</param>
        System.EventHandler<ColorEventArgs> colorPicker_ColorSelected(TabularAnnotation ann)
        {
            return (sender, e) =>
            {

                // The font colour is derived from the chosen background, and the caption is kept.
                Color textColor = GetTextColor(e.Color);

                var cmd = new ChangeAnnotationColorCommand(
                    this, ann,
                    new CellFormat(e.Color,
                    textColor),
                    ann.Description);

                _parent.CommandManager.Execute(cmd);
            };
        }

        public void AppendToolbarItems(ToolStripItemCollection toolbar)
        {

        }

        void TableAddAnnotationMenu_Click(object sender, ColorEventArgs e)
        {
            // Without selected cells nothing is added; otherwise the new annotation covers the
            // selected rows and gets the localized default caption, and the selection is cleared
            // after the command.
            if (DataGridView.SelectedCells.Count > 0)
            {
                var range = new DataGridViewSelectionRange(DataGridView);
                Color textColor = GetTextColor(e.Color);

                var cmd = new AddAnnotationCommand(this,
                    new TabularAnnotation(
                        Localization.GetString("NewTabularAnnotation"),
                        new CellFormat(e.Color, textColor),
                        range));

                _parent.CommandManager.Execute(cmd);
                DataGridView.ClearSelection();
            }
        }

        /// <summary>
        /// Picks a font colour from the background: normally GetDarkerColor with 96, but for
        /// backgrounds whose HSL brightness is below 0.3, GetLighterColor with 128. Salmon
        /// (250,128,114) has brightness (250+114)/510 ≈ 0.71, so it gets the darker shade; black
        /// has brightness 0 and gets the lighter one.
        /// </summary>
        Color GetTextColor(Color color)
        {
            Color bgColor = ColorScheme.GetDarkerColor(color, 96);
            if (color.GetBrightness() < 0.3)
            {
                bgColor = ColorScheme.GetLighterColor(color, 128);
            }
            return bgColor;
        }

        void TableRemoveAnnotationMenu_Click(object sender, EventArgs e)
        {
            if (DataGridView.SelectedCells.Count > 0)
            {
                var range = new DataGridViewSelectionRange(DataGridView);
                // Runs even when no annotation overlaps; the command then removes nothing.
                var annList = Annotations.FindAll((ann) =>
                {
                    return IsIntersected(ann, range);
                });

                _parent.CommandManager.Execute(new RemoveAnnotationCommand(this, annList));
            }
        }

        protected virtual void OnSnapshotDataChanged()
        {
            // Copying the delegate first keeps an unsubscribe between the null test and the call
            // from breaking it; the argument carries the whole annotation list, not just the
            // change.
            var handler = SnapshotDataChanged;
            if (handler != null)
                handler(this, new SnapshotPropertyEventArgs(TabularAnnotations));
        }

        /// <summary>
        /// The only place annotations are added: commands call it on Execute, on Redo and when
        /// undoing a removal, so the list edit, the repaint and the notification always happen
        /// together.
        /// </summary>
        void AddAnnotations(IEnumerable<TabularAnnotation> annotations)
        {
            Annotations.AddRange(annotations);
            DataGridView.Invalidate();
            OnSnapshotDataChanged();
        }

        void RemoveAnnotations(IEnumerable<TabularAnnotation> annotations)
        {
            foreach (var ann in annotations)
            {
                // List.Remove drops only the first equal entry for each annotation and ignores any
                // that are not present.
                Annotations.Remove(ann);
            }
            DataGridView.Invalidate();
            OnSnapshotDataChanged();
        }

        public int AnnotationsCount
        {
            get { return Annotations.Count; }
        }

        /// <summary>
        /// The first annotation in list order whose row range holds the row wins; col is not
        /// consulted, so whole rows are coloured. No match returns the shared CellFormat.Empty,
        /// never null.
        /// </summary>
        public CellFormat GetFormat(int row, int col)
        {
            foreach (var ann in Annotations)
            {
                if (IsIntersected(ann, row, col))
                {
                    return ann.CellFormat;
                }
            }
            return CellFormat.Empty;
        }

        /// <summary>
        /// Overlap is tested on rows only, matching the row-wise colouring.
        /// </summary>
        bool IsIntersected(TabularAnnotation ann, IPartialTableRange range)
        {
            return PartialTableRange.AreRowsIntersected(range, ann.Range);
        }

        bool IsIntersected(TabularAnnotation ann, int row, int col)
        {
            return PartialTableRange.ContainsRow(ann.Range, row);
        }

        public List<TabularAnnotation> GetAnnotations()
        {
            // Returns a new list, so callers can't add or remove annotations, though the
            // annotation objects themselves are shared.
            return new List<TabularAnnotation>(Annotations);
        }

        #region Commands

        /// <summary>
        /// Execute adds and Undo removes the same annotation objects; Redo simply repeats Execute,
        /// and CanUndo is always true.
        /// </summary>
        class AddAnnotationCommand : ICommand
        {
            readonly TabularAnnotationMenuProvider _parent;
            readonly IEnumerable<TabularAnnotation> _annotations;
            public AddAnnotationCommand(TabularAnnotationMenuProvider parent, IEnumerable<TabularAnnotation> annotations)
            {
                _parent = parent;
                _annotations = annotations;
            }
            public AddAnnotationCommand(TabularAnnotationMenuProvider parent, TabularAnnotation annotation)
                : this(parent, annotation.FromSingleItem())
            {

            }

            public string Name
            {
                get { return Localization.GetString("CommandAddAnnotation"); }
            }

            public bool Execute()
            {
                _parent.AddAnnotations(_annotations);
                return true;
            }

            public void Undo()
            {
                _parent.RemoveAnnotations(_annotations);
            }

            public void Redo()
            {
                Execute();
            }

            public bool CanUndo
            {
                get { return true; }
            }
        }

        /// <summary>
        /// Mirror of the add command: Execute removes the annotations, and Undo appends the same
        /// objects back at the end of the list, which can change which annotation GetFormat picks.
        /// </summary>
        class RemoveAnnotationCommand : ICommand
        {
            readonly TabularAnnotationMenuProvider _parent;
            readonly IEnumerable<TabularAnnotation> _annotations;
            public RemoveAnnotationCommand(TabularAnnotationMenuProvider parent, IEnumerable<TabularAnnotation> annotations)
            {
                _parent = parent;
                _annotations = annotations;
            }

            public RemoveAnnotationCommand(TabularAnnotationMenuProvider parent, TabularAnnotation annotation)
                : this(parent, annotation.FromSingleItem())
            {

            }

            public string Name
            {
                get { return Localization.GetString("CommandRemoveAnnotation"); }
            }

            public bool Execute()
            {
                _parent.RemoveAnnotations(_annotations);
                return true;
            }

            public void Undo()
            {
                _parent.AddAnnotations(_annotations);
            }

            public void Redo()
            {
                Execute();
            }

            public bool CanUndo
            {
                get { return true; }
            }
        }

        /// <summary>
        /// Built from a remove of the old annotation and an add of a new one over the same range;
        /// AddAnnotations appends the new one, so in GetFormat it loses to earlier overlapping
        /// annotations.
        /// </summary>
        class ChangeAnnotationColorCommand : CompositeCommand
        {
            public ChangeAnnotationColorCommand(TabularAnnotationMenuProvider parent, TabularAnnotation annotation, CellFormat newFormat, string newText)
                : base(
                    Localization.GetString("CommandChangeAnnotationColor"),
                    new RemoveAnnotationCommand(parent, annotation),
                    new AddAnnotationCommand(parent,
                                             new TabularAnnotation(newText, newFormat, annotation.Range)))
            {

            }
        }

        /// <summary>
        /// Same remove-and-add shape as the colour change with a different command name; callers
        /// pass the old format and the new caption.
        /// </summary>
        class ChangeAnnotationTextCommand : CompositeCommand
        {
            public ChangeAnnotationTextCommand(TabularAnnotationMenuProvider parent, TabularAnnotation annotation, CellFormat newFormat, string newText)
                : base(
                    Localization.GetString("CommandChangeAnnotationText"),
                    new RemoveAnnotationCommand(parent, annotation),
                    new AddAnnotationCommand(parent,
                                             new TabularAnnotation(newText, newFormat, annotation.Range)))
            {

            }
        }

        #endregion
    }
}
