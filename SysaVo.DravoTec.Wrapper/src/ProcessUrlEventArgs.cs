using System;
using SysaVo.DravoTec.Wrapper.Internal;
using WinProcessUrlEventArgs = DravoTec.WinForms.ProcessUrlEventArgs;

namespace SysaVo.DravoTec.Wrapper
{
  /// <summary>
  /// Provides data for the <see cref="Chart.ProcessUrl"/> event.
  /// </summary>
  public class ProcessUrlEventArgs : EventArgs, IWrapperObject<WinProcessUrlEventArgs>
  {
    WinProcessUrlEventArgs m_args;
    /// <summary>
    /// Initializes a new instance of the <see cref="ProcessUrlEventArgs"/> class.
    /// </summary>
    /// <param name="args">The args.</param>
    public ProcessUrlEventArgs(WinProcessUrlEventArgs args)
    {
      m_args = args;
    }
    #region interface IWrapperObject
    public WinProcessUrlEventArgs DravoTec7Object
    {
      get { return m_args; }
    }
    #endregion
    /// <summary>
    /// Gets the target frame specified in the Url.
    /// </summary>
    /// <value>The target frame.</value>
    public string Frame
    {
      get
      {
        // The legacy Frame name maps onto the new args' Target property.
        return m_args.Target;
      }
    }
    /// <summary>
    /// Gets the type of hyperlink area.
    /// </summary>
    /// <value>The type of hyperlink area that raised the event (<see cref="Wrapper.HitType"/> enumerator).</value>
    public HitType HitType
    {
      get
      {
        // The new HitType is converted to the wrapper's HitType enum on every read.
        return EnumConverter<HitType, global::DravoTec.WinForms.HitType>.ConvertToWrapper(m_args.HitType);
      }
    }
    /// <summary>
    /// Gets the absolute index of the point.
    /// </summary>
    /// <value>The absolute index of point that raised the event.</value>
    public int Point
    {
      get
      {
        return m_args.Point;
      }
    }
    /// <summary>
    /// Gets the series index.
    /// </summary>
    /// <value>The index of the series that raised the event.</value>
    public int Series
    {
      get
      {
        return m_args.Series;
      }
    }
    /// <summary>
    /// Gets the URL.
    /// </summary>
    /// <value>The clicked URL.</value>
    public string Url
    {
      get
      {
        return m_args.Url;
      }
    }
  }
}
