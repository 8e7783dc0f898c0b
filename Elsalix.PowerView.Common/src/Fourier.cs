/*
 * Provides a single-precision complex type and an iterative radix-2 FFT that works in place on an
 * array of that type. It first reorders the array into bit-reversed index order, then merges
 * blocks of length 2, 4 and so on up to N with butterfly steps.
 */
using System;

namespace Elsalix.PowerView.Common.Fourier
{
    /// <summary>
    /// A complex number in single precision.
    /// </summary>
    public struct ComplexF
    {
        public float Re;
        public float Im;

        public ComplexF(float re, float im)
        {
            Re = re;
            Im = im;
        }

        public float GetModulus() => (float)Math.Sqrt(GetModulusSquared());

        public float GetModulusSquared() => Re * Re + Im * Im;

        public static implicit operator ComplexF(float re) => new ComplexF(re, 0f);

        public override string ToString() => "(" + Re + ", " + Im + ")";
    }

    public enum FourierDirection
    {
        Forward = 1,
        Backward = -1
    }

    public static class Fourier
    {
        /// <summary>
        /// In-place radix-2 transform without scaling: Forward gives X[k] = sum x[n] e^(-2 pi i k n / N),
        /// Backward the same with +i. The length must be a power of two.
        /// </summary>
        public static void FFT(ComplexF[] data, FourierDirection direction)
        {
            int n = data.Length;
            // Rejects 0 and any length with more than one set bit: 6 & 5 = 4 fails, 8 & 7 = 0
            // passes. A length of 1 leaves the data unchanged.
            if (n == 0 || (n & (n - 1)) != 0)
                throw new ArgumentException("The length must be a power of two.", "data");

            // j tracks i with its bits reversed: each step adds one to j from the top bit down,
            // clearing set bits as carries. For n = 8, indexes 1 and 3 swap with 4 and 6, and the
            // i < j test makes each pair swap only once.
            for (int i = 1, j = 0; i < n; i++)
            {
                int bit = n >> 1;
                for (; (j & bit) != 0; bit >>= 1)
                    j ^= bit;
                j ^= bit;
                if (i < j)
                {
                    var t = data[i];
                    data[i] = data[j];
                    data[j] = t;
                }
            }

            // There is no scaling, so a forward then a backward transform returns the input
            // multiplied by N.
            double sign = direction == FourierDirection.Forward ? -1.0 : 1.0;
            for (int length = 2; length <= n; length <<= 1)
            {
                double angle = sign * 2 * Math.PI / length;
                double wRe = Math.Cos(angle), wIm = Math.Sin(angle);
                for (int start = 0; start < n; start += length)
                {
                    // u runs through w^k by repeated multiplication in double precision, while the
                    // data stay float.
                    double uRe = 1.0, uIm = 0.0;
                    for (int k = 0; k < length / 2; k++)
                    {
                        var a = data[start + k];
                        var b = data[start + k + length / 2];
                        float bRe = (float)(b.Re * uRe - b.Im * uIm);
                        float bIm = (float)(b.Re * uIm + b.Im * uRe);
                        // For length 2, w is -1 and only k = 0 runs, so the pair (a, b) becomes (a
                        // + b, a - b).
                        data[start + k] = new ComplexF(a.Re + bRe, a.Im + bIm);
                        data[start + k + length / 2] = new ComplexF(a.Re - bRe, a.Im - bIm);
                        double nextRe = uRe * wRe - uIm * wIm;
                        uIm = uRe * wIm + uIm * wRe;
                        uRe = nextRe;
                    }
                }
            }
        }
    }
}
