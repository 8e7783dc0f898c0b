namespace Elsalix.LorneDex.Controls
{
    /// <summary>
    /// Builds the colour schemes of the event bars, one per signal level.
    /// </summary>
    internal interface IEventChartColorScheme
    {
        EventChartColorScheme[] CreateScheme(bool highlight);
    }
}
