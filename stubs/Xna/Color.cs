// A plain stand-in for XNA 3.1's Color: four bytes, not premultiplied, with the constructors and
// named colours this program calls (the names take System.Drawing's values). Packed values and
// the other conversions are left out.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public struct Color
    {
        public byte R, G, B, A;

        public Color(byte r, byte g, byte b) : this(r, g, b, 255) { }
        public Color(byte r, byte g, byte b, byte a) { R = r; G = g; B = b; A = a; }
        public Color(float r, float g, float b, float a) : this(ToByte(r), ToByte(g), ToByte(b), ToByte(a)) { }
        public Color(Color rgb, byte a) : this(rgb.R, rgb.G, rgb.B, a) { }
        public Color(Color rgb, float a) : this(rgb.R, rgb.G, rgb.B, ToByte(a)) { }

        static byte ToByte(float value) { return (byte)(MathHelper.Clamp(value, 0, 1) * 255 + 0.5f); }

        static byte Lerp(byte a, byte b, float amount) { return (byte)Math.Round(a + (b - a) * amount); }

        public static Color Lerp(Color value1, Color value2, float amount)
        {
            return new Color(Lerp(value1.R, value2.R, amount), Lerp(value1.G, value2.G, amount),
                Lerp(value1.B, value2.B, amount), Lerp(value1.A, value2.A, amount));
        }

        public Vector4 ToVector4() { return new Vector4(R / 255f, G / 255f, B / 255f, A / 255f); }

        public static bool operator ==(Color a, Color b) { return a.R == b.R && a.G == b.G && a.B == b.B && a.A == b.A; }
        public static bool operator !=(Color a, Color b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Color && this == (Color)obj; }
        public override int GetHashCode() { return R | (G << 8) | (B << 16) | (A << 24); }

        static Color Named(System.Drawing.Color c) { return new Color(c.R, c.G, c.B, c.A); }

        public static Color TransparentBlack { get { return new Color(0, 0, 0, 0); } }
        public static Color Black { get { return Named(System.Drawing.Color.Black); } }
        public static Color White { get { return Named(System.Drawing.Color.White); } }
        public static Color Gray { get { return Named(System.Drawing.Color.Gray); } }
        public static Color DarkGray { get { return Named(System.Drawing.Color.DarkGray); } }
        public static Color LightGray { get { return Named(System.Drawing.Color.LightGray); } }
        public static Color Red { get { return Named(System.Drawing.Color.Red); } }
        public static Color OrangeRed { get { return Named(System.Drawing.Color.OrangeRed); } }
        public static Color Orange { get { return Named(System.Drawing.Color.Orange); } }
        public static Color Brown { get { return Named(System.Drawing.Color.Brown); } }
        public static Color SaddleBrown { get { return Named(System.Drawing.Color.SaddleBrown); } }
        public static Color YellowGreen { get { return Named(System.Drawing.Color.YellowGreen); } }
        public static Color Yellow { get { return Named(System.Drawing.Color.Yellow); } }
        public static Color Green { get { return Named(System.Drawing.Color.Green); } }
        public static Color LightGreen { get { return Named(System.Drawing.Color.LightGreen); } }
        public static Color Turquoise { get { return Named(System.Drawing.Color.Turquoise); } }
        public static Color LightBlue { get { return Named(System.Drawing.Color.LightBlue); } }
        public static Color Blue { get { return Named(System.Drawing.Color.Blue); } }
        public static Color BlueViolet { get { return Named(System.Drawing.Color.BlueViolet); } }
        public static Color Purple { get { return Named(System.Drawing.Color.Purple); } }
        public static Color DarkBlue { get { return Named(System.Drawing.Color.DarkBlue); } }
    }
}
