namespace Elsalix.PowerView.Reporting.CodigoDeRed.Rows
{
    /// <summary>
    /// A bar of the power factor page's stacked chart: the required value or the effective one (each
    /// bar fills one of the two series, the other stays 0).
    /// </summary>
    public class PowerFactorResult
    {
        public PowerFactorResult(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public float Value { get; set; }

        public float DummyValue { get; set; }
    }
}
