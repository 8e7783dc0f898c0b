/*
 * Handles zooming and panning of a multi-pane DravoTec chart from mouse, wheel and keyboard input,
 * and raises ZoomChanged when the view changes. Mouse down saves every pane's Y view, so that with
 * ChartLockY a rubber-band user zoom changes only X. A drag with Ctrl plus the right button, or
 * with the left button in pan mode, scrolls the X axis and the Y axis of the pane under the
 * cursor. Ctrl plus wheel zooms X one step around the cursor, and Shift plus wheel zooms the
 * selected pane's Y axis. The pan, zoom and lock-Y flags in ViewOptions.Display are both read and
 * written here.
 */
using System;
using System.Windows.Forms;
using DravoTec.WinForms;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer
{
  internal class ChartZoomManager : IChartZoomManager
  {
    private readonly Chart _chart;
    private readonly IPanesManager _panesManager;
    private readonly object _zoomLock = new object();
    /// <summary>
    /// Int32.MinValue means no previous mouse position. Both are reset on each mouse down, so the
    /// first move of a drag only records the position.
    /// </summary>
    private int _xPrev = Int32.MinValue;
    private int _yPrev = Int32.MinValue;
    /// <summary>
    /// Y axis of the pane last under the mouse, updated on every mouse move; MoveYAxis and the Y
    /// zoom methods act on it.
    /// </summary>
    private Axis _yAxisSelected;
    /// <summary>
    /// Pixel distance the mouse must travel before one pan step. It is recomputed on every pan
    /// move.
    /// </summary>
    private double _xPixelToScrollRatio;
    private double _yPixelToScrollRatio;
    /// <summary>
    /// True when pan mode was entered through the Ctrl drag rather than the pan setting; mouse up
    /// then turns pan mode off again.
    /// </summary>
    private bool _isPanShortcutUsed;
    /// <summary>
    /// Per-pane Y views saved at mouse down, indexed by pane number, and restored after a user zoom
    /// when ChartLockY is set.
    /// </summary>
    private double[] _paneMinY = new double[0];
    private double[] _paneMaxY = new double[0];
    /// <summary>
    /// Last X view: _previousX holds its min and _previousY its max. ChartOnUserScroll restores it
    /// while Shift or Ctrl is held, and the X zoom methods update it.
    /// </summary>
    private double _previousX;
    private double _previousY;

    public event EventHandler ZoomChanged;


    void OnZoomChanged()
    {
      if (ZoomChanged != null)
        ZoomChanged(this, EventArgs.Empty);
    }

    public ChartZoomManager(IPanesManager chartData)
    {
      // The cast requires the panes manager to be a ChartData; any other implementation throws
      // InvalidCastException here.
      _chart = ((ChartData)chartData).Chart;
      _panesManager = chartData;
        
      AttachHandlers();
      _chart.AxisX.GetScrollView(out _previousX,out _previousY); 
    }

    private void chart_UserZoom(object sender, EventArgs e)
    {
      OnZoomChanged();
      // After a user zoom, zoom mode is switched off. With ChartLockY set, every pane's Y axis
      // gets back its own range saved on mouse down, so only X changes.
      _chart.Zoom = false;
      if (SettingsHelper<ViewOptions>.Current.Display.ChartLockY)
      {
        // The loop stops at the shorter of the pane count and the saved arrays, so panes added
        // since mouse down keep their zoomed range.
        for (int i = 0; i < _panesManager.NumberOfPanes && i < _paneMinY.Length; i++)
          _panesManager.GetYAxisByNumber(i).SetScrollView(_paneMinY[i], _paneMaxY[i]);
      }
      // This also writes false to ChartZoomMode, and no second ZoomChanged is raised because the
      // mode is now off.
      Zoom = false;
    }
    
    private void ChartOnUserScroll(object sender, AxisEventArgs axisEventArgs)
    {
      // The match is exact, so Shift or Ctrl alone reverts the scroll to the saved view. With any
      // other keys, or none, the new view is saved instead.
      if (Control.ModifierKeys == Keys.Shift || Control.ModifierKeys==Keys.Control)
      {
        _chart.AxisX.SetScrollView(_previousX,_previousY);
      }
      else
      {
        _chart.AxisX.GetScrollView(out _previousX, out _previousY);
      }
    }

    private void AttachHandlers()
    {
      _chart.MouseUp += chart_MouseUpEvent;
      _chart.MouseDown += chart_MouseDownEvent;
      _chart.MouseMove += chart_MouseMove;
      _chart.MouseWheel += chart_MouseWheel;
      _chart.UserCommand += chart_InternalCommand;
      _chart.UserZoom += chart_UserZoom;
      _chart.KeyDown += chart_KeyDown;
      _chart.UserScroll += ChartOnUserScroll;
    }

    private void DetachHandlers()
    {
      _chart.MouseUp -= chart_MouseUpEvent;
      _chart.MouseDown -= chart_MouseDownEvent;
      _chart.MouseMove -= chart_MouseMove;
      _chart.MouseWheel -= chart_MouseWheel;
      _chart.UserCommand -= chart_InternalCommand;
      _chart.UserZoom -= chart_UserZoom;
      _chart.KeyDown -= chart_KeyDown;
      _chart.UserScroll -= ChartOnUserScroll;
    }

    private void chart_KeyDown(object sender, KeyEventArgs e)
    {
      // Ctrl turns off pan mode only when the pan setting turned it on; a shortcut drag is ended
      // by mouse up instead. _isPanShortcutUsed is already false inside this branch.
      if (Control.ModifierKeys == Keys.Control && SettingsHelper<ViewOptions>.Current.Display.ChartPanMode && !_isPanShortcutUsed)
      {
        SettingsHelper<ViewOptions>.Current.Display.ChartPanMode = false;
        _isPanShortcutUsed = false;
        MDIParentForm.MainForm.Cursor = Cursors.Default;
      }

    }

    private void chart_MouseUpEvent(object sender, HitTestEventArgs e)
    {
      MDIParentForm.MainForm.Cursor = Cursors.Default;
      // Only pan mode entered by the shortcut ends on release; pan mode from the setting stays on.
      if (_isPanShortcutUsed)
      {
        _isPanShortcutUsed = false;
        SettingsHelper<ViewOptions>.Current.Display.ChartPanMode = false;
      }
    }

    private void chart_MouseDownEvent(object sender, HitTestEventArgs e)
    {
      // The arrays are resized to the current pane count on every press.
      _paneMinY = new double[_panesManager.NumberOfPanes];
      _paneMaxY = new double[_panesManager.NumberOfPanes];
      for (int i = 0; i < _paneMinY.Length; i++)
        _panesManager.GetYAxisByNumber(i).GetScrollView(out _paneMinY[i], out _paneMaxY[i]);
      // The pan gesture is the right button with Ctrl as the only modifier, or the left button
      // while pan mode is on.
      if ((Control.MouseButtons == MouseButtons.Right&&Control.ModifierKeys==Keys.Control)||(Control.MouseButtons == MouseButtons.Left&&SettingsHelper<ViewOptions>.Current.Display.ChartPanMode))
      {
        MDIParentForm.MainForm.Cursor = Cursors.NoMove2D;
      }

      _xPrev = int.MinValue;
      _yPrev = int.MinValue;
    }

    private void chart_MouseMove(object sender, HitTestEventArgs e)
    {
      // The pane is selected on every move, even when not panning, so a Shift-wheel zoom targets
      // the pane under the cursor.
      _yAxisSelected = _panesManager.GetYAxisByPixel(e.Y);

      if ((Control.MouseButtons == MouseButtons.Right&&Control.ModifierKeys==Keys.Control)||(Control.MouseButtons == MouseButtons.Left&&SettingsHelper<ViewOptions>.Current.Display.ChartPanMode))
      {
        if (Control.ModifierKeys == Keys.Control)
        {
          _isPanShortcutUsed = true;
        }
        SettingsHelper<ViewOptions>.Current.Display.ChartPanMode = true;
        _xPixelToScrollRatio = GetPixelToScrollRatio(_chart.AxisX);
        // The Y ratio comes from the chart's main AxisY, although the scroll is applied to the
        // selected pane's axis.
        _yPixelToScrollRatio = GetPixelToScrollRatio(_chart.AxisY);
        // Each axis moves only once the travel since its last move exceeds one step's pixel
        // distance and the axis has scroll room. _xPrev and _yPrev change only when their axis
        // moves, so small movements add up.
        if (_xPrev != Int32.MinValue && _yPrev != Int32.MinValue)
        {
          if (Math.Abs(e.X - _xPrev) > _xPixelToScrollRatio&&_chart.AxisX.ScrollSize>0)
          {
            MoveXAxis(e.X);
          }
          if (Math.Abs(e.Y-_yPrev)>_yPixelToScrollRatio&&_yAxisSelected.ScrollSize>0)
          {
            MoveYAxis(e.Y);
          }
        }
        else
        {
          _xPrev = e.X;
          _yPrev = e.Y;
        }
      }
    }

    private void MoveXAxis(int xCurr)
    {
      // A drag to the left gives a positive count and scrolls forward. With a ratio of 5, a drag
      // from 100 to 88 gives 12 / 5 = 2.4, which rounds to 2 steps.
      int scrollRatio = (int) Math.Round((_xPrev - xCurr) / _xPixelToScrollRatio, MidpointRounding.AwayFromZero);
      int scrollPosition = _chart.AxisX.ScrollPosition;
      if (scrollRatio > 0)
      {
        // A forward step that would pass ScrollSize is clamped to ScrollSize.
        if (scrollPosition <=_chart.AxisX.ScrollSize-scrollRatio)
        {
          scrollPosition += scrollRatio;
          if (scrollPosition < _chart.AxisX.ScrollSize)
          {
            _chart.AxisX.ScrollPosition = scrollPosition;
          }
          else
          {
            _chart.AxisX.ScrollPosition = _chart.AxisX.ScrollSize;
          }
        }
        else
        {
          _chart.AxisX.ScrollPosition = _chart.AxisX.ScrollSize;
        }
      }
      else
      {
        // A zero or negative count moves back, clamped at 0; a zero count leaves the position
        // unchanged.
        if (scrollPosition >= -scrollRatio)
        {
          scrollPosition += scrollRatio;
          if (scrollPosition >= 0)
          {
            _chart.AxisX.ScrollPosition = scrollPosition;
          }
          else
          {
            _chart.AxisX.ScrollPosition = 0;
          }
        }
        else
        {
          _chart.AxisX.ScrollPosition = 0;
        }
      }
      _xPrev = xCurr;
    }

    private void MoveYAxis(int yCurr)
    {
      // Unlike X, moving the mouse down gives a positive count and raises the position. With a
      // ratio of 4, moving from 50 to 61 gives 2.75, which rounds to 3.
      int scrollRatio = (int) Math.Round((yCurr - _yPrev) / _yPixelToScrollRatio, MidpointRounding.AwayFromZero);
      int scrollPosition = _yAxisSelected.ScrollPosition;
      if (scrollRatio < 0)
      {
        if (scrollPosition >= -scrollRatio)
        {
          scrollPosition += scrollRatio;
          if (scrollPosition >= 0)
          {
            _yAxisSelected.ScrollPosition = scrollPosition;
          }
          else
          {
            _yAxisSelected.ScrollPosition = 0;
          }
        }
        else
        {
          _yAxisSelected.ScrollPosition = 0;
        }
      }
      else 
      {
        if (scrollPosition <= _yAxisSelected.ScrollSize - scrollRatio)
        {
          scrollPosition += scrollRatio;
          if (scrollPosition < _yAxisSelected.ScrollSize)
          {
            _yAxisSelected.ScrollPosition = scrollPosition;
          }
          else
          {
            _yAxisSelected.ScrollPosition = _yAxisSelected.ScrollSize;
          }
        }
        else
        {
          _yAxisSelected.ScrollPosition = _yAxisSelected.ScrollSize;
        }
      }
      _yPrev = yCurr;
    }

    private static double GetPixelToScrollRatio(Axis chartAxis)
    {
      // One scroll step in pixels is |Step × 0.0836 × PixelsPerUnit|. Step 10 at 6 pixels per unit
      // gives 5.016.
      return Math.Abs(chartAxis.Step * 0.0836 * chartAxis.PixelsPerUnit);
    }


    private void chart_MouseWheel(object sender, MouseEventArgs e)
    {
      lock (_zoomLock)
      {
        // The wheel does nothing while there are no panes.
        if (ReadyToZoomOrScroll)
        {
          //mouse x position should reflect to which places we zoom in
          // because we are not zooming to the center of X-axis
          double mousePosX = ((double) e.X/_chart.Size.Width);

          // Ctrl is checked first, so Ctrl+Shift zooms X; a wheel without either key does nothing
          // here.
          if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
          {
            MDIParentForm.MainForm.Cursor = Cursors.Default;
            if (e.Delta < 0)
              ZoomOutOneStepX(mousePosX);
            else
              ZoomInOneStepX(mousePosX);

            OnZoomChanged();
          }
          else if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
          {
            double mousePosY = ((double)e.Y/_chart.Size.Height);
            MDIParentForm.MainForm.Cursor = Cursors.Default;
            
            if (e.Delta < 0)
            {
              ZoomOutOneStepY(mousePosY);
            }
            else
            {
              ZoomInOneStepY(mousePosY);
            }

            OnZoomChanged();
          }
        }
      }
    }

    private bool ReadyToZoomOrScroll
    {
      get { return _panesManager.NumberOfPanes > 0; }
    }


    private void chart_InternalCommand(object sender, CommandUIEventArgs e)
    {
      switch (e.CommandId)
      {
        // Command id 1 raises ZoomChanged; every other id is ignored.
        case 1:
          OnZoomChanged();
          break;
      }
    }

    public void ZoomInOneStepX(double pixelValue = 0)
    {
      ZoomInOneStepX(_chart.AxisX, pixelValue);
    }

    /// <summary>
    /// pixelValue is ignored when zooming out, because both ends widen equally.
    /// </summary>
    public void ZoomOutOneStepX(double pixelValue = 0)
    {
      ZoomOutOneStepX(_chart.AxisX);
    }

    public void ZoomInOneStepY(double pixelValue = 0)
    {
      ZoomInOneStepY(_yAxisSelected, pixelValue);
    }

    public void ZoomOutOneStepY(double pixelValue = 0)
    {
      ZoomOutOneStepY(_yAxisSelected);
    }

    /// <summary>
    /// Switches zoom mode off, then resets every pane's Y axis and the X axis to their full
    /// Min..Max range.
    /// </summary>
    public void ZoomOff()
    {
      Zoom = false;
      for (int i = 0; i < _panesManager.NumberOfPanes; i++)
      {
        ZoomOff(_panesManager.GetYAxisByNumber(i));
      }
      ZoomOff(_chart.AxisX);
    }

    private void ZoomInOneStepY(Axis axis, double pixelValue)
    {
      double min, max;
      if (axis.ScrollSize >= 0)
      {
        axis.GetScrollView(out min, out max);
        // mouse postion should always be -pixelValue + 1 
        double pixelMin = (max - min) * pixelValue/10;
        double pixelMax = (max - min) * (1 - pixelValue)/10;

        if (axis.ScrollPosition >= 0)
          min += pixelMax;
        if (axis.ScrollPosition <= axis.ScrollSize)
          max -= pixelMin;
        axis.SetScrollView(min, max);
      }
    }

    private void ZoomInOneStepX(Axis axis, double pixelValue)
    {
      double min, max;
      if (axis.ScrollSize >= 0)
      {
        axis.GetScrollView(out min, out max);
        // mouse postion should always be -pixelValue + 1 
        double pixelMin = (max - min) * pixelValue / 10;
        double pixelMax = (max - min) * (1 - pixelValue) / 10;

        if (axis.ScrollPosition >= 0)
          min += pixelMin;
        if (axis.ScrollPosition <= axis.ScrollSize)
          max -= pixelMax;
        // The new view is saved so that a Shift or Ctrl scroll reverts to the zoomed view.
        _previousX = min;
        _previousY = max;
        axis.SetScrollView(min, max);
      }
    }

    private void ZoomOutOneStepY(Axis axis)
    {
      double min, max;
      if (axis.ScrollSize >= 0)
      {
        axis.GetScrollView(out min, out max);
        // Each end widens by a tenth of the range, but at least by |Step|. For 0..100 with Step 20
        // the view becomes -20..120. Once the whole axis is visible (ScrollSize 0), zoom is
        // switched off for that axis.
        double pixel = (max - min) / 10;
        if (pixel < Math.Abs(axis.Step))
          pixel = Math.Abs(axis.Step);
        if (axis.ScrollPosition >= 0)
          min -= pixel;
        if (axis.ScrollPosition <= axis.ScrollSize)
          max += pixel;

        axis.SetScrollView(min, max);

        if (axis.ScrollSize == 0)
        {
          axis.ZoomOff();
          return;
        }
      }
      else
      {
        // A negative ScrollSize switches zoom off directly.
        axis.ZoomOff();
      }
    }

    private void ZoomOutOneStepX(Axis axis)
    {
      double min, max;
      if (axis.ScrollSize >= 0)
      {
        axis.GetScrollView(out min, out max);
        double pixel = (max - min) / 10;
        if (pixel < Math.Abs(axis.Step))
          pixel = Math.Abs(axis.Step);
        if (axis.ScrollPosition >= 0)
          min -= pixel;
        if (axis.ScrollPosition <= axis.ScrollSize)
          max += pixel;
        _previousX = min;
        _previousY = max;
        axis.SetScrollView(min, max);

        if (axis.ScrollSize == 0)
        {
          axis.ZoomOff();
          return;
        }
      }
      else
      {
        axis.ZoomOff();
      }
    }

    public bool Zoom
    {
      get { return _chart.Zoom; }
      set
      {
        // Mirrors the value into the ChartZoomMode setting and raises ZoomChanged only when zoom
        // is switched on.
        _chart.Zoom = value;
        SettingsHelper<ViewOptions>.Current.Display.ChartZoomMode = value;
        if (SettingsHelper<ViewOptions>.Current.Display.ChartZoomMode)
          OnZoomChanged();
      }
    }

    private void ZoomOff(Axis axis)
    {
      // The view is set to the full Min..Max range before the axis zoom is switched off.
      axis.SetScrollView(axis.Min, axis.Max);
      axis.ZoomOff();
    }
  }
}
