using System;

namespace DorriVia.Windows.Media
{
    /// <summary>
    /// A red, green and blue colour, stored in the databases as a Windows COLORREF
    /// (red in the low byte, then green, then blue).
    /// </summary>
    public struct RgbColor : IEquatable<RgbColor>
    {
        private RgbColor(byte r, byte g, byte b)
        {
            R = r;
            G = g;
            B = b;
        }

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }

        public static RgbColor FromRgb(byte r, byte g, byte b)
        {
            return new RgbColor(r, g, b);
        }

        /// <summary>Reads a COLORREF value; the high byte is ignored.</summary>
        public static RgbColor FromRgb(int rgb)
        {
            return new RgbColor((byte)(rgb & 0xFF), (byte)((rgb >> 8) & 0xFF), (byte)((rgb >> 16) & 0xFF));
        }

        /// <summary>The COLORREF value of the colour.</summary>
        public int ToRgb()
        {
            return R | (G << 8) | (B << 16);
        }

        public bool Equals(RgbColor other)
        {
            return R == other.R && G == other.G && B == other.B;
        }

        public override bool Equals(object obj)
        {
            return obj is RgbColor other && Equals(other);
        }

        public override int GetHashCode()
        {
            return ToRgb();
        }

        public static bool operator ==(RgbColor left, RgbColor right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(RgbColor left, RgbColor right)
        {
            return !left.Equals(right);
        }
    }
}
