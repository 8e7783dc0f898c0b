/*
 * The nonzero values are distinct bits, so Legend|CustomLegend gives 5.
 */
namespace SysaVo.DravoTec.Wrapper
{
    public enum LegendBoxContext
    {
        None = 0,
        Legend = 1,
        SeriesLegend = 2,
        CustomLegend = 4
    };
}
