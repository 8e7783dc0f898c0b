namespace Elsalix.PowerView.Shared.Reports
{
    /// <summary>
    /// Property-grid categories of the report settings; each name is a key of ReportsStringsResources.
    /// </summary>
    public enum ReportCategories
    {
        General,
        Pages,
        TransformerData
    }
}
