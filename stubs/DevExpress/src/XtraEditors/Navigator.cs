// Stand-in for DevExpress (not served by any registry): the grid's record navigator, a ToolStrip that moves the focused row and raises its button clicks.
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraEditors
{
    public class NavigatorButtonBase
    {
        public bool Enabled { get; set; } = true;

        public bool Visible { get; set; } = true;

        public string Hint { get; set; } = string.Empty;

        public int ImageIndex { get; set; } = -1;

        public object Tag { get; set; }

        internal virtual string Text { get { return Hint; } }
    }

    public enum NavigatorButtonType { First, PrevPage, Prev, Next, NextPage, Last, Append, Remove, Edit, EndEdit, CancelEdit, Custom }

    public class NavigatorButton : NavigatorButtonBase
    {
        public NavigatorButton(NavigatorButtonType buttonType) { ButtonType = buttonType; }

        public NavigatorButtonType ButtonType { get; }

        internal override string Text
        {
            get
            {
                switch (ButtonType)
                {
                    // This stub shows the buttons as text characters, unlike DevExpress, which
                    // draws the navigator buttons as images.
                    case NavigatorButtonType.First: return "|<";
                    case NavigatorButtonType.PrevPage: return "<<";
                    case NavigatorButtonType.Prev: return "<";
                    case NavigatorButtonType.Next: return ">";
                    case NavigatorButtonType.NextPage: return ">>";
                    case NavigatorButtonType.Last: return ">|";
                    case NavigatorButtonType.Append: return "+";
                    case NavigatorButtonType.Remove: return "-";
                    case NavigatorButtonType.Edit: return "\u270E";
                    case NavigatorButtonType.EndEdit: return "\u2713";
                    case NavigatorButtonType.CancelEdit: return "\u2717";
                    default: return Hint;
                }
            }
        }
    }

    public class NavigatorCustomButton : NavigatorButtonBase
    {
        public NavigatorCustomButton() { }

        public NavigatorCustomButton(int imageIndex, string hint)
        {
            ImageIndex = imageIndex;
            Hint = hint;
        }

        internal override string Text { get { return string.IsNullOrEmpty(Hint) ? "\u2026" : Hint; } }
    }

    public class NavigatorCustomButtons : Collection<NavigatorCustomButton>
    {
        public void AddRange(NavigatorCustomButton[] buttons) { foreach (NavigatorCustomButton button in buttons) Add(button); }
    }

    public class NavigatorButtons
    {
        public NavigatorButton First { get; } = new NavigatorButton(NavigatorButtonType.First);
        public NavigatorButton PrevPage { get; } = new NavigatorButton(NavigatorButtonType.PrevPage) { Visible = false };
        public NavigatorButton Prev { get; } = new NavigatorButton(NavigatorButtonType.Prev);
        public NavigatorButton Next { get; } = new NavigatorButton(NavigatorButtonType.Next);
        public NavigatorButton NextPage { get; } = new NavigatorButton(NavigatorButtonType.NextPage) { Visible = false };
        public NavigatorButton Last { get; } = new NavigatorButton(NavigatorButtonType.Last);
        public NavigatorButton Append { get; } = new NavigatorButton(NavigatorButtonType.Append);
        public NavigatorButton Remove { get; } = new NavigatorButton(NavigatorButtonType.Remove);
        public NavigatorButton Edit { get; } = new NavigatorButton(NavigatorButtonType.Edit);
        public NavigatorButton EndEdit { get; } = new NavigatorButton(NavigatorButtonType.EndEdit);
        public NavigatorButton CancelEdit { get; } = new NavigatorButton(NavigatorButtonType.CancelEdit);

        internal NavigatorButton[] All { get { return new[] { First, PrevPage, Prev, Next, NextPage, Last, Append, Remove, Edit, EndEdit, CancelEdit }; } }
    }

    public class NavigatorButtonClickEventArgs : EventArgs
    {
        public NavigatorButtonClickEventArgs(NavigatorButtonBase button) { Button = button; }

        public NavigatorButtonBase Button { get; }

        public bool Handled { get; set; }
    }

    public delegate void NavigatorButtonClickEventHandler(object sender, NavigatorButtonClickEventArgs e);

    /// <summary>A bar under a grid: buttons that move the main view's focused row, then the custom buttons.</summary>
    public class ControlNavigator
    {
        private readonly GridControl _grid;
        private ToolStrip _strip;
        private bool _visible;

        /// <summary>
        /// In this stub the navigator is a plain class that docks its own ToolStrip into the grid
        /// once it is first shown, unlike DevExpress, where the navigator is itself a control.
        /// </summary>
        public ControlNavigator(GridControl grid) { _grid = grid; }

        public NavigatorButtons Buttons { get; } = new NavigatorButtons();

        public NavigatorCustomButtons CustomButtons { get; } = new NavigatorCustomButtons();

        public event NavigatorButtonClickEventHandler ButtonClick;

        internal bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                if (value && _strip == null)
                {
                    _strip = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden };
                    _strip.VisibleChanged += (sender, e) => { if (_strip.Visible) Fill(); };
                    _grid.Controls.Add(_strip);
                }
                if (_strip != null)
                {
                    _strip.Visible = value;
                    if (value) Fill();
                }
            }
        }

        private void Fill()
        {
            _strip.Items.Clear();
            foreach (NavigatorButton button in Buttons.All) AddItem(button);
            foreach (NavigatorCustomButton button in CustomButtons) AddItem(button);
        }

        private void AddItem(NavigatorButtonBase button)
        {
            if (!button.Visible) return;
            var item = new ToolStripButton(button.Text) { Enabled = button.Enabled, ToolTipText = button.Hint, Tag = button };
            item.Click += (sender, e) => OnButtonClick(button);
            _strip.Items.Add(item);
        }

        private void OnButtonClick(NavigatorButtonBase button)
        {
            var e = new NavigatorButtonClickEventArgs(button);
            ButtonClick?.Invoke(_grid, e);
            if (e.Handled || !(button is NavigatorButton navigatorButton) || !(_grid.MainView is ColumnView view) || view.RowCount == 0) return;
            int visibleIndex = Math.Max(0, view.GetVisibleIndex(view.FocusedRowHandle));
            switch (navigatorButton.ButtonType)
            {
                case NavigatorButtonType.First: visibleIndex = 0; break;
                case NavigatorButtonType.Prev: visibleIndex = Math.Max(0, visibleIndex - 1); break;
                case NavigatorButtonType.Next: visibleIndex = Math.Min(view.RowCount - 1, visibleIndex + 1); break;
                case NavigatorButtonType.Last: visibleIndex = view.RowCount - 1; break;
                // After the event, this stub ignores Append, Remove, the page buttons and the edit
                // buttons, unlike DevExpress, whose navigator carries them out on the data, for
                // example by adding or deleting a record.
                default: return;
            }
            view.FocusedRowHandle = view.GetVisibleRowHandle(visibleIndex);
        }
    }
}
