/*
 * A static color-picker panel centered in the client area. LoadContent builds a hue strip and a
 * saturation-lightness square. Update changes the hue from the keyboard and reads a clicked point
 * in the square. Draw paints both textures with markers and a swatch of the picked color. All
 * state is static and shared between these calls, so LoadContent must run before Draw. Update and
 * Draw do nothing while open is false, and HSL2RGB turns fractional hue, saturation and lightness
 * into an opaque Color for every pixel and for the swatch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Pixelz
{
    class ColorPickerWindow
    {
        /// <summary>
        /// Recomputed on every read from the current client size, so the window stays centered
        /// after a resize. With a 1280 by 720 client it is (440, 160, 400, 400).
        /// </summary>
        public static Rectangle DrawRec
        {
            get
            {
                return new Rectangle(Global.clientBounds.Width/2 - windowWidth/2, Global.clientBounds.Height/2 - windowHeight/2, windowWidth, windowHeight);
            }
        }
        /// <summary>
        /// Offset of the last click inside the square, measured from the square's top-left corner.
        /// Draw uses it to place the 3 by 3 marker.
        /// </summary>
        static Point samplePos;
        static int windowWidth = 400, windowHeight = 400;
        static int spacing = 5;
        /// <summary>
        /// Each is divided by 255 before it reaches HSL2RGB. Saturation is inverted there as 1 -
        /// saturation/255, so 0 means full saturation.
        /// </summary>
        public static byte hue, saturation, lightness;
        public static Texture2D colorPickerTexture, huePickerTexture;
        public static bool open = false;
        public static void LoadContent()
        {
            // Hue and saturation start at 0, so a lightness of 127/255 (about 0.5) gives a
            // near-pure red swatch, about (253, 0, 0), before any click.
            lightness = 127;
            CreateTexture();
            // A 1 by 255 strip with one pixel per hue step from 0 to 254/255. Saturation 1 and
            // lightness 0.5 give the most vivid color for each hue, and Draw stretches the strip
            // to 10 pixels wide.
            huePickerTexture = new Texture2D(Global.graphics, 1, 255);
            Color[] colors = new Color[255];
            for(int i=0;i<255;i++)
            {
                colors[i] = HSL2RGB(i / 255f, 1.0, .5);
            }
            huePickerTexture.SetData(colors);
        }
        static void CreateTexture()
        {
            // This rebuilds the whole 255 by 255 square for the current hue. It has to be called
            // again after the hue changes, which happens only when H is pressed. The square it
            // replaces is disposed.
            if (colorPickerTexture != null) colorPickerTexture.Dispose();
            colorPickerTexture = new Texture2D(Global.graphics, 255, 255);
            Color[] colors = new Color[255 * 255];
            for(int s=0;s<255;s++)
            {
                for (int b=0;b<255;b++)
                {
                    // Point (s, b) gets saturation 1 - s/255 and lightness b/255. Update and Draw
                    // apply the same mapping to samplePos.X and samplePos.Y.
                    colors[Global.gridToTexture(new Point(s, b), 255, 255)] = HSL2RGB(hue / 255f, 1f - s / 255f, b / 255f);
                }
            }
            colorPickerTexture.SetData(colors);
        }
        public static void Update(GameTime gameTime)
        {
            if (open)
            {
                // The clamp at 254 keeps hue/255 below 1, so HSL2RGB's sextant never reaches 6.
                // The swatch and the strip marker follow a hue change at once.
                if (Global.KeyDown(Microsoft.Xna.Framework.Input.Keys.G)) hue = (byte)Math.Min(hue + 1, 254);
                // Math.Max works on int, so a hue - 1 of -1 is clamped to 0 before the byte cast.
                if (Global.KeyDown(Microsoft.Xna.Framework.Input.Keys.T)) hue = (byte)Math.Max(hue - 1, 0);
                if (Global.KeyDown(Microsoft.Xna.Framework.Input.Keys.H)) CreateTexture();

                if (Global.MouseLeftDown())
                {
                    // The hit area matches the 255 by 255 square drawn spacing pixels in from the
                    // window corner. Contains excludes the right and bottom edges, so samplePos
                    // stays in 0..254 and fits a byte.
                    if(new Rectangle(DrawRec.X + spacing, DrawRec.Y + spacing, 255, 255).Contains(new Point(Global.mouse.X, Global.mouse.Y)))
                    {
                        samplePos = new Point(Global.mouse.X - (DrawRec.X + spacing), Global.mouse.Y - (DrawRec.Y + spacing));
                        saturation = (byte)samplePos.X;
                        lightness = (byte)samplePos.Y;
                    }
                }
            }
        }
        public static void Draw(GameTime gameTime)
        {
            if (open)
            {
                // Uses the same inverted-saturation mapping as CreateTexture, so the swatch shows
                // the color under the square's marker.
                Color pickedColor = ColorPickerWindow.HSL2RGB(hue / 255f, 1f - saturation / 255f, lightness / 255f);
                
                //draw backdrop
                DrawRectangle(DrawRec, Color.Gray, true);

                //draw picked color
                DrawRectangle(new Rectangle(DrawRec.Right - spacing - 32, DrawRec.Top + spacing, 32, 32), pickedColor, true);

                //draw hue picker
                Global.spriteBatch.Draw(huePickerTexture, new Rectangle(DrawRec.X + spacing*2 + 255, DrawRec.Y + spacing, 10, 255), Color.White);
                // TransparentBlack fills nothing, so only the black outline shows. The result is a
                // 12 by 3 frame that sticks out one pixel past each side of the 10-pixel strip and
                // is centered on row hue.
                DrawRectangle(new Rectangle(DrawRec.X + spacing * 2 + 255 - 1, DrawRec.Y + spacing + hue - 1, 12, 3), Color.TransparentBlack, true);

                //draw color picker
                Global.spriteBatch.Draw(colorPickerTexture, new Vector2(DrawRec.X + spacing, DrawRec.Y + spacing), Color.White);
                // A 3 by 3 hollow frame centered on the clicked pixel of the square.
                DrawRectangle(new Rectangle(DrawRec.X + spacing + samplePos.X - 1, DrawRec.Y + spacing + samplePos.Y - 1, 3, 3), Color.TransparentBlack, true);
            }
        }

        static void DrawButton(Rectangle rec)
        {
            DrawButton(rec, Color.Gray, Color.Lerp(Color.LightGray, Color.LightGreen, .5f));
        }

        /// <summary>
        /// Fills rec with the highlight color while the mouse is inside it, then draws four 1-pixel
        /// black edges over the body.
        /// </summary>
        static void DrawButton(Rectangle rec, Color normalColor, Color highlightColor)
        {
            //draw the button body, highlighted under the mouse
            if (rec.Contains((int)Global.MousePos.X, (int)Global.MousePos.Y))
            {
                Global.spriteBatch.Draw(Global.dotSprite, rec, highlightColor);
            }
            else
            {
                Global.spriteBatch.Draw(Global.dotSprite, rec, normalColor);
            }

            //draw the outlines
            Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(rec.X, rec.Y, rec.Width, 1), Color.Black);
            Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(rec.X, rec.Y, 1, rec.Height), Color.Black);
            Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(rec.X + rec.Width - 1, rec.Y, 1, rec.Height), Color.Black);
            Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(rec.X, rec.Y + rec.Height - 1, rec.Width, 1), Color.Black);
        }

        static void DrawRectangle(Rectangle rec, Color color, bool outlined)
        {
            DrawRectangle(rec, color, outlined, Color.Black);
        }

        /// <summary>
        /// Stretches the one dot sprite over rec. The outline edges are 1-pixel strips inside rec,
        /// so outlining does not make the box any bigger.
        /// </summary>
        static void DrawRectangle(Rectangle rec, Color color, bool outlined, Color outlineColor)
        {
            Global.spriteBatch.Draw(Global.dotSprite, rec, color);
            if(outlined)
            {
                Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(rec.X, rec.Y, rec.Width, 1), outlineColor);
                Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(rec.X, rec.Y, 1, rec.Height), outlineColor);
                Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(rec.X + rec.Width - 1, rec.Y, 1, rec.Height), outlineColor);
                Global.spriteBatch.Draw(Global.dotSprite, new Rectangle(rec.X, rec.Y + rec.Height - 1, rec.Width, 1), outlineColor);
            }
        }

        /// <summary>
        /// Takes h, sl and l, each from 0 to 1. v is the largest channel and m the smallest, h*6
        /// picks one of six sextants, and fract moves the middle channel between m and v. Example:
        /// h = 0, sl = 1, l = 0.5 gives v = 1, m = 0, sextant 0 and fract 0, so the result is (255,
        /// 0, 0).
        /// </summary>
        public static Color HSL2RGB(double h, double sl, double l)
        {
            double v;
            double r, g, b;
            
            r = l;   // default to gray
            g = l;
            b = l;
            v = (l <= 0.5) ? (l * (1.0 + sl)) : (l + sl - l * sl);
            // With sl at 0 or more, v is 0 only when l is 0. Black therefore skips the division by
            // v below.
            if (v > 0)
            {
                double m;
                double sv;
                int sextant;
                double fract, vsf, mid1, mid2;

                m = l + l - v;
                sv = (v - m) / v;
                h *= 6.0;
                // h must be below 1 before scaling. A value of 1 gives sextant 6, which no case
                // handles, so the gray default would stay.
                sextant = (int)h;
                fract = h - sextant;
                vsf = v * sv * fract;
                mid1 = m + vsf;
                mid2 = v - vsf;

                switch (sextant)
                {
                    case 0:
                        r = v;
                        g = mid1;
                        b = m;
                        break;
                    case 1:
                        r = mid2;

                        g = v;
                        b = m;
                        break;
                    case 2:
                        r = m;
                        g = v;
                        b = mid1;
                        break;
                    case 3:
                        r = m;
                        g = mid2;
                        b = v;
                        break;
                    case 4:
                        r = mid1;
                        g = m;
                        b = v;
                        break;
                    case 5:
                        r = v;
                        g = m;
                        b = mid2;
                        break;
                }
            }
            Color rgb = new Color();
            // The cast truncates, so 0.999 becomes 254. When l = 1, v and m are both 1 for any sl,
            // which gives pure white.
            rgb.R = (byte)(r * 255.0f);
            rgb.G = (byte)(g * 255.0f);
            rgb.B = (byte)(b * 255.0f);
            rgb.A = 255;
            return rgb;
        }
    }
}
