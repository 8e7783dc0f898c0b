namespace Elsalix.PQ.Calculator
{
    /// <summary>
    /// A harmonic order with its value, as ISpecificTdfCalculator takes them.
    /// </summary>
    public struct HarmonicPair
    {
        public HarmonicPair(int harmonicNumber, float value)
        {
            HarmonicNumber = harmonicNumber;
            Value = value;
        }

        public int HarmonicNumber { get; }

        public float Value { get; }
    }
}
