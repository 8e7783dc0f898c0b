/*
 * Gives enum flag handlers one abstract read-or-write method. GetValue starts isFlagOn at false
 * and returns whatever SetOrGetValue leaves there, while SetValue passes the caller's flag in.
 */
namespace SysaVo.DravoTec.Wrapper.Internal
{
    public abstract class EnumImplementation
    {
      protected abstract void SetOrGetValue(int value, ChartCore chart, ref bool isFlagOn, bool isSet);
      public bool GetValue(int value, ChartCore chart)
      {
          bool isFlagOn = false;
          this.SetOrGetValue(value, chart, ref isFlagOn, false);
          return isFlagOn;
      }
      public void SetValue(int value, ChartCore chart, bool isFlagOn)
      {
          this.SetOrGetValue(value, chart, ref isFlagOn, true);
      }
    }
}
