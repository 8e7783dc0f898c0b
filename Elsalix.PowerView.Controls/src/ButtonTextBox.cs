/*
 * Wraps a WinForms text box around two child buttons placed at its right edge, with Cancel
 * directly left of Ok. Enter and Escape key presses click the matching button, and the public
 * events attach handlers straight to each button's Click event. Every resize of the box or of
 * either button lays both buttons out again and sends a native message that carries their combined
 * width.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using Elsalix.PowerView.Controls;

public class ButtonTextBox : System.Windows.Forms.TextBox
{
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    private static extern System.IntPtr SendMessage(System.IntPtr hWnd, int msg,
            System.IntPtr wp, System.IntPtr lp);

    private readonly Button _buttonOk;
    private readonly Button _buttonCancel;

    public event EventHandler ButtonOkClick
    {
        add { _buttonOk.Click += value; }
        remove { _buttonOk.Click -= value; }
    }

    public event EventHandler ButtonCancelClick
    {
        add { _buttonCancel.Click += value; }
        remove { _buttonCancel.Click -= value; }
    }

    public ButtonTextBox()
    {
        _buttonOk = new System.Windows.Forms.Button
        {
            Cursor = System.Windows.Forms.Cursors.Default
        };
        // A change in one button's width shifts both buttons, so it reuses the box's own resize
        // layout.
        _buttonOk.SizeChanged += (o, e) => OnResize(e);
        _buttonOk.BackColor = DefaultBackColor;
        _buttonOk.ForeColor = DefaultForeColor;
        _buttonOk.Text = Resources.Ok;
        _buttonOk.Font = DefaultFont;

        _buttonCancel = new System.Windows.Forms.Button
        {
            Cursor = System.Windows.Forms.Cursors.Default
        };
        _buttonCancel.SizeChanged += (o, e) => OnResize(e);
        _buttonCancel.BackColor = DefaultBackColor;
        _buttonCancel.ForeColor = DefaultForeColor;
        _buttonCancel.Text = Resources.Cancel;
        _buttonCancel.Font = DefaultFont;

        KeyPress += OnKeyPress;

        Controls.Add(_buttonOk);
        Controls.Add(_buttonCancel);
    }

    void OnKeyPress(object sender, KeyPressEventArgs keyPressEventArgs)
    {
        // When raised off the UI thread, the handler re-queues itself on that thread before it
        // touches the buttons.
        if (InvokeRequired)
        {
            BeginInvoke(new EventHandler<KeyPressEventArgs>(OnKeyPress), new object[] {sender, keyPressEventArgs});
            return;
        }

        // Enter clicks Ok and Escape (char 27) clicks Cancel; other keys are left alone.
        if (keyPressEventArgs.KeyChar == '\r')
            _buttonOk?.PerformClick();
        else if (keyPressEventArgs.KeyChar == (char) Keys.Escape)
            _buttonCancel?.PerformClick();
    }

    public Button ButtonOk => _buttonOk;

    public Button ButtonCancel => _buttonCancel;

    public void ShowButtons()
    {
        SetButtonsVisible(true);
    }

    public void HideButtons()
    {
        SetButtonsVisible(false);
    }

    void SetButtonsVisible(bool state)
    {
        _buttonCancel.Visible = state;
        _buttonOk.Visible = state;
    }

    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);

        // The height is the client height plus 2 and Y is -1, so each button overhangs the client
        // area by one pixel at the top and bottom.
        _buttonOk.Size = new Size(_buttonOk.Width, ClientSize.Height + 2);
        _buttonOk.Location = new Point(ClientSize.Width - _buttonOk.Width, -1);

        _buttonCancel.Size = new Size(_buttonCancel.Width, ClientSize.Height + 2);
        // Cancel sits left of Ok, so its X subtracts both widths: a client width of 300 with two
        // 75-pixel buttons gives X = 150.
        _buttonCancel.Location = new Point(ClientSize.Width - _buttonOk.Width - _buttonCancel.Width, -1);

        // The high 16 bits of the last argument hold the total button width: two 75-pixel buttons
        // give 150 << 16 = 9830400.
        SendMessage(Handle, 0xd3, (IntPtr)2, (IntPtr)((_buttonCancel.Width + _buttonOk.Width) << 16));
    }
}
