/*
 * Immutable 2-D vector treated as a complex number, with a text label carried along. The
 * constructor computes magnitude and angle once from the real and imaginary parts, so every
 * operator builds a new instance rather than changing one. Rotate multiplies by a unit vector made
 * from an angle.
 */
using System;

namespace Elsalix.PowerView.Common
{
    public class Vector
    {
        private readonly double _real;
        private readonly double _imag;
        protected readonly string _text;

        private readonly double _abs;
        private readonly double _angle;

        public double Real
        {
            get { return _real; }
        }
        public double Imag
        {
            get {  return _imag; }
        }

        public virtual string Text
        {
            get { return _text; }
        }

        public double Abs
        {
            get { return _abs; }
        }

        public double Angle
        {
            get { return _angle; } //returns in radians
        }

        public Vector Rotate(double angle)
        {
            return this*new Vector(angle);
        }

        public override string ToString()
        {
            return string.Format("{0} ({1:0.00},{2:0.00}) = {3:0.00}<{4:0.00}", _text, _real, _imag, _abs, _angle);
        }

        /// <summary>
        /// Dividing by a zero scalar gives infinities or NaN, since double division does not throw.
        /// </summary>
        public static Vector operator /(Vector vector, double scalar)
        {
            return new Vector(vector.Real / scalar, vector.Imag / scalar, vector.Text);
        }

        public static Vector operator*(Vector vector, double scalar)
        {
            return new Vector(vector.Real * scalar, vector.Imag * scalar, vector.Text);
        }

        public static Vector operator +(Vector a, Vector b)
        {
            // The label is taken from the left operand; b's text is dropped.
            return new Vector(a.Real + b.Real, a.Imag + b.Imag, a.Text);
        }

        public static Vector operator *(Vector a, Vector b)
        {
            // Complex product: magnitudes multiply and angles add, e.g. (0,1)*(0,1) = (-1,0). The
            // result keeps a's label.
            return new Vector(a.Real*b.Real - a.Imag*b.Imag, a.Imag*b.Real + a.Real*b.Imag, a.Text);
        }

        public Vector(Vector vector) : this(vector.Real, vector.Imag, vector.Text)
        {
        }

        public Vector(double real, double imag, string text)
        {
            _real = real;
            _imag = imag;
            _abs = Math.Sqrt(_real*_real + _imag*_imag);
            // Atan2 uses the signs of both parts to pick the quadrant, e.g. (-1,-1) gives about
            // -2.36 rad.
            _angle = Math.Atan2(_imag, _real);
            _text = text;
        }

        public Vector(double real, double imag) : this(real, imag, string.Empty)
        {
        }

        public Vector(double angle) : this(angle, string.Empty)
        {
            // in radians!

        }

        /// <summary>
        /// Cos and sin make a unit vector with Abs 1, so multiplying by it rotates without scaling.
        /// </summary>
        public Vector(double angle, string text) : this(Math.Cos(angle), Math.Sin(angle), text)
        {
            // in radians!

            
        }
    }
}
