// A plain stand-in for XNA 3.1's graphics types: sprites are drawn in software and text with GDI+
// into a back buffer that the Game's form shows; a renderer is not rebuilt. Left out: shaders (Effect
// accepts its parameters but runs nothing), rotation, origin, SpriteEffects, layer depth and sorting (sprites are drawn in call
// order), models (Model only exists to be named), render targets and every other device state.
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Bitmap = System.Drawing.Bitmap;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode { AlphaBlend }
    public enum SpriteSortMode { Deferred, Immediate }
    public enum SaveStateMode { None }
    public enum SpriteEffects { None }
    public enum ImageFileFormat { Jpg, Png }

    public struct Viewport
    {
        public int Width, Height;
    }

    /// <summary>
    /// Sprites are drawn into a managed copy of the back buffer and text into the GDI+ bitmap; each
    /// side is brought up to date from the other before it is drawn on.
    /// </summary>
    public class GraphicsDevice
    {
        Bitmap backBuffer;
        System.Drawing.Graphics graphics;
        int[] pixels;
        bool pixelsNewer, bitmapNewer;

        internal GraphicsDevice(int width, int height)
        {
            Resize(width, height);
        }

        internal void Resize(int width, int height)
        {
            if (width <= 0 || height <= 0) return;
            backBuffer = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            graphics = System.Drawing.Graphics.FromImage(backBuffer);
            pixels = new int[width * height];
            pixelsNewer = bitmapNewer = false;
        }

        public Viewport Viewport { get { return new Viewport { Width = backBuffer.Width, Height = backBuffer.Height }; } }

        void Copy(bool toBitmap)
        {
            BitmapData bits = backBuffer.LockBits(new System.Drawing.Rectangle(0, 0, backBuffer.Width, backBuffer.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            if (toBitmap) Marshal.Copy(pixels, 0, bits.Scan0, pixels.Length);
            else Marshal.Copy(bits.Scan0, pixels, 0, pixels.Length);
            backBuffer.UnlockBits(bits);
            pixelsNewer = bitmapNewer = false;
        }

        /// <summary>The back buffer's pixels as ARGB, row by row, for drawing sprites.</summary>
        internal int[] Pixels
        {
            get
            {
                if (bitmapNewer) Copy(false);
                pixelsNewer = true;
                return pixels;
            }
        }

        /// <summary>GDI+ drawing on the back buffer, for text.</summary>
        internal System.Drawing.Graphics Graphics
        {
            get
            {
                if (pixelsNewer) Copy(true);
                bitmapNewer = true;
                return graphics;
            }
        }

        internal Bitmap BackBuffer
        {
            get
            {
                if (pixelsNewer) Copy(true);
                return backBuffer;
            }
        }

        public void Clear(Color color)
        {
            int argb = (color.A << 24) | (color.R << 16) | (color.G << 8) | color.B;
            int[] target = Pixels;
            for (int i = 0; i < target.Length; i++) target[i] = argb;
        }
    }

    public class Texture2D
    {
        internal readonly Color[] data;
        internal bool disposed;

        public int Width { get; private set; }
        public int Height { get; private set; }

        public Texture2D(GraphicsDevice graphicsDevice, int width, int height)
        {
            Width = width;
            Height = height;
            data = new Color[width * height];
        }

        public void SetData<T>(T[] data) where T : struct
        {
            Array.Copy(data, this.data, this.data.Length);
        }

        public void GetData<T>(T[] data) where T : struct
        {
            Array.Copy(this.data, data, this.data.Length);
        }

        /// <summary>As on a device, a disposed texture can no longer be drawn.</summary>
        public void Dispose()
        {
            disposed = true;
        }

        public void Save(string filename, ImageFileFormat format)
        {
            using (Bitmap file = new Bitmap(Width, Height, PixelFormat.Format32bppArgb))
            {
                int[] argb = new int[data.Length];
                for (int i = 0; i < data.Length; i++)
                    argb[i] = (data[i].A << 24) | (data[i].R << 16) | (data[i].G << 8) | data[i].B;
                BitmapData bits = file.LockBits(new System.Drawing.Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                Marshal.Copy(argb, 0, bits.Scan0, argb.Length);
                file.UnlockBits(bits);
                file.Save(filename, format == ImageFileFormat.Png ? ImageFormat.Png : ImageFormat.Jpeg);
            }
        }

        public static Texture2D FromFile(GraphicsDevice graphicsDevice, string filename)
        {
            using (Bitmap file = new Bitmap(filename))
            {
                Texture2D texture = new Texture2D(graphicsDevice, file.Width, file.Height);
                int[] argb = new int[file.Width * file.Height];
                BitmapData bits = file.LockBits(new System.Drawing.Rectangle(0, 0, file.Width, file.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                Marshal.Copy(bits.Scan0, argb, 0, argb.Length);
                file.UnlockBits(bits);
                for (int i = 0; i < argb.Length; i++)
                    texture.data[i] = new Color((byte)(argb[i] >> 16), (byte)(argb[i] >> 8), (byte)argb[i], (byte)(argb[i] >> 24));
                return texture;
            }
        }
    }

    /// <summary>One plain GDI+ font stands in for every sprite font.</summary>
    public class SpriteFont
    {
        internal static readonly System.Drawing.Font font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9, System.Drawing.GraphicsUnit.Pixel);
        internal static readonly System.Drawing.StringFormat format = (System.Drawing.StringFormat)System.Drawing.StringFormat.GenericTypographic.Clone();
        static readonly System.Drawing.Graphics measure = System.Drawing.Graphics.FromImage(new Bitmap(1, 1));

        static SpriteFont()
        {
            format.FormatFlags |= System.Drawing.StringFormatFlags.MeasureTrailingSpaces;
        }

        internal SpriteFont() { }

        public Vector2 MeasureString(string text)
        {
            System.Drawing.SizeF size = measure.MeasureString(text, font, System.Drawing.PointF.Empty, format);
            return new Vector2(size.Width, size.Height);
        }
    }

    /// <summary>
    /// Draws each sprite into the device's back buffer at once, scaled nearest-neighbour, with the
    /// tint multiplying the texture's colour and alpha.
    /// </summary>
    public class SpriteBatch
    {
        readonly GraphicsDevice device;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            device = graphicsDevice;
        }

        /// <summary>
        /// Begin and End do nothing in this stub, so each Draw call draws at once and needs no
        /// Begin; XNA throws when Draw is called before Begin and, in Deferred mode, draws the
        /// whole batch at End.
        /// </summary>
        public void Begin() { }
        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode) { }
        public void End() { }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            Draw(texture, position, null, color, 0, Vector2.Zero, Vector2.One, SpriteEffects.None, 0);
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            Draw(texture, position, sourceRectangle, color, rotation, origin, new Vector2(scale, scale), effects, layerDepth);
        }

        /// <summary>
        /// Rotation, origin, effects and layer depth are ignored here, so the sprite's top-left
        /// corner always sits at position; XNA rotates and flips the sprite about origin and
        /// offsets it by origin.
        /// </summary>
        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth)
        {
            Rectangle source = sourceRectangle ?? new Rectangle(0, 0, texture.Width, texture.Height);
            DrawImage(texture, position.X, position.Y, source.Width * scale.X, source.Height * scale.Y, source, color);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            Draw(texture, destinationRectangle, null, color);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color)
        {
            Rectangle source = sourceRectangle ?? new Rectangle(0, 0, texture.Width, texture.Height);
            DrawImage(texture, destinationRectangle.X, destinationRectangle.Y, destinationRectangle.Width, destinationRectangle.Height, source, color);
        }

        /// <summary>
        /// Rotation, origin, effects and layer depth are dropped before drawing, unlike in XNA.
        /// </summary>
        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, SpriteEffects effects, float layerDepth)
        {
            Draw(texture, destinationRectangle, sourceRectangle, color);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B)))
            {
                device.Graphics.DrawString(text, SpriteFont.font, brush, position.X, position.Y, SpriteFont.format);
            }
        }

        /// <summary>Nearest-neighbour scaling, then alpha blending over what is already drawn.</summary>
        void DrawImage(Texture2D texture, float x, float y, float width, float height, Rectangle source, Color tint)
        {
            if (texture.disposed) throw new ObjectDisposedException("Texture2D");
            // Edges are rounded on their own, so sprites that meet in the world meet on screen.
            int left = (int)Math.Round(x), top = (int)Math.Round(y);
            int right = (int)Math.Round(x + width), bottom = (int)Math.Round(y + height);
            int bufferWidth = device.Viewport.Width, bufferHeight = device.Viewport.Height;
            int[] target = device.Pixels;
            int x0 = Math.Max(left, 0), x1 = Math.Min(right, bufferWidth);
            if (x1 <= x0) return;
            int[] columns = new int[x1 - x0];
            for (int px = x0; px < x1; px++)
                columns[px - x0] = source.X + (int)((px - left + 0.5) * source.Width / (right - left));

            for (int py = Math.Max(top, 0); py < Math.Min(bottom, bufferHeight); py++)
            {
                int sy = source.Y + (int)((py - top + 0.5) * source.Height / (bottom - top));
                if (sy < 0 || sy >= texture.Height) continue;
                for (int i = 0; i < columns.Length; i++)
                {
                    if (columns[i] < 0 || columns[i] >= texture.Width) continue;
                    Color c = texture.data[sy * texture.Width + columns[i]];
                    int a = c.A * tint.A / 255;
                    if (a == 0) continue;
                    int r = c.R * tint.R / 255, g = c.G * tint.G / 255, b = c.B * tint.B / 255;
                    int index = py * bufferWidth + x0 + i;
                    if (a < 255)
                    {
                        int d = target[index];
                        r = Blend(r, d >> 16, a);
                        g = Blend(g, d >> 8, a);
                        b = Blend(b, d, a);
                        a += ((d >> 24) & 255) * (255 - a) / 255;
                    }
                    target[index] = (a << 24) | (r << 16) | (g << 8) | b;
                }
            }
        }

        static int Blend(int source, int destination, int alpha)
        {
            return (source * alpha + (destination & 255) * (255 - alpha)) / 255;
        }
    }

    /// <summary>No shader runs: parameters are accepted and what is drawn between Begin and End stays as it is.</summary>
    public class Effect
    {
        public EffectParameterCollection Parameters = new EffectParameterCollection();
        public EffectTechnique CurrentTechnique = new EffectTechnique();

        internal Effect() { }

        public void Begin() { }
        public void End() { }
    }

    public class EffectParameterCollection
    {
        /// <summary>
        /// Each lookup returns a fresh parameter, so a name the effect does not define gives a
        /// parameter rather than null as in XNA, and nothing set on it is kept.
        /// </summary>
        public EffectParameter this[string name] { get { return new EffectParameter(); } }
    }

    public class EffectParameter
    {
        /// <summary>
        /// The value is dropped; in XNA it would reach the shader.
        /// </summary>
        public void SetValue(Vector4 value) { }
    }

    public class EffectTechnique
    {
        public EffectPass[] Passes = { new EffectPass() };
    }

    public class EffectPass
    {
        public void Begin() { }
        public void End() { }
    }

    public class Model { }
}
