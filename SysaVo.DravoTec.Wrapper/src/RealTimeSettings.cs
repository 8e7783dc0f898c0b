using DravoTec.WinForms;
using SysaVo.DravoTec.Wrapper.Internal;

namespace SysaVo.DravoTec.Wrapper
{
  /// <summary>
  /// Provides properties for configuring <see cref="Wrapper.Chart"/> operations
  /// in real-time mode.
  /// </summary>
  public class RealTimeSettings
  {
    global::DravoTec.WinForms.RealTimeSettings m_realTimeSettings;
    /// <summary>
    /// Initializes a new instance of the <see cref="RealTimeSettings"/> class.
    /// </summary>
    /// <param name="realTimeSettings">The real time settings.</param>
    public RealTimeSettings(global::DravoTec.WinForms.RealTimeSettings realTimeSettings)
    {
      m_realTimeSettings = realTimeSettings;
    }
    /// <summary>
    /// Gets or sets the numbers of points in the real-time buffer.
    /// </summary>
    public int BufferSize
    {
      get
      {
        return m_realTimeSettings.BufferSize;
      }
      set
      {
        m_realTimeSettings.BufferSize = value;
      }
    }
    /// <summary>
    /// Gets the Looped Position line.
    /// </summary>
    public global::DravoTec.WinForms.Line LoopPos
    {
      get
      {
        // The legacy LoopPos name maps onto the new LoopMarker line.
        return m_realTimeSettings.LoopMarker;
      }
    }
    /// <summary>
    /// Gets or sets the behavior of the Wrapper.Chart in real-time mode.
    /// </summary>
    public RealTimeStyle Style
    {
      get
      {
        // Any mode other than Default reads back as LoopPos, so extra modes are folded into
        // LoopPos.
        if (m_realTimeSettings.Mode == RealTimeMode.Scroll)
          return RealTimeStyle.Default;
        else
          return RealTimeStyle.LoopPos;
      }
      set
      {
        // Only the LoopPos bit matters: any value that includes it selects LoopMarker, and every
        // other value selects Default.
        m_realTimeSettings.Mode = ((value & RealTimeStyle.LoopPos) != 0) ?
          RealTimeMode.Loop : RealTimeMode.Scroll;
      }
    }
  }
}
