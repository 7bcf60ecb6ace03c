/*
 * Implements a 2D camera over world space: position is the world point shown at the center of the
 * viewport, and zoom scales world units to pixels. Update eases position toward gotoPosition by a
 * fixed fraction per call. It then clamps position so the visible area stays inside the Clamp
 * bounds, centering it when the view is larger than the bounds. relPos and relRec map world
 * coordinates to screen pixels and screenToWorld maps back. Every Draw overload funnels into one
 * of two that apply this mapping before calling the shared sprite batch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Pixelz
{
    class View
    {
        public static Vector2 position = new Vector2(0, 0);
        /// <summary>
        /// Pixels per world unit; screenSize divides the viewport by it, so zero gives infinite
        /// sizes.
        /// </summary>
        public static float zoom = 1.0f;
        /// <summary>
        /// Fraction of the remaining distance to gotoPosition covered per Update; 1 jumps at once,
        /// and 0 never moves.
        /// </summary>
        public static float strength = 0.5f;
        public static Vector2 gotoPosition = new Vector2(0, 0);

        /// <summary>
        /// World-space limits for the visible edges; the defaults of ±10,000,000 leave the camera
        /// in practice unbounded.
        /// </summary>
        public static float ClampLeft = -10000000.0f, ClampRight = 10000000.0f, ClampTop = -10000000, ClampBottom = 10000000;

        public static Vector2 screenSize
        {
            get
            {
                // World units visible: an 800x600 viewport at zoom 2 shows 400x300.
                return new Vector2(Global.graphics.Viewport.Width / zoom, Global.graphics.Viewport.Height / zoom);
            }
        }
        public static Vector2 screenCenter
        {
            get
            {
                return screenSize / 2.0f;
            }
        }

        //Returns the Xcoordinate of the left side in the game
        public static float LeftSide
        {
            get
            {
                return (position - new Vector2(screenCenter.X, screenCenter.Y)).X;
            }
        }
        public static float RightSide
        {
            get
            {
                return (position + new Vector2(screenCenter.X, screenCenter.Y)).X;
            }
        }
        public static float BottomSide
        {
            get
            {
                // Y grows downward here, so the bottom edge is the larger Y.
                return (position + new Vector2(screenCenter.X, screenCenter.Y)).Y;
            }
        }
        public static float TopSide
        {
            get
            {
                return (position - new Vector2(screenCenter.X, screenCenter.Y)).Y;
            }
        }

        public static void Update()
        {
            // With strength 0.5, position 0 and target 100 give 50, 75, 87.5 on successive calls.
            if (position != gotoPosition)
            {
                position += (gotoPosition - position) * strength;
            }

            // Clamping runs on every call, even when position already equals gotoPosition, so
            // changed bounds or zoom take effect at once.
            CheckClamps();
        }

        private static void CheckClamps()
        {
            // Each edge check moves the center so that this edge sits exactly on its bound.
            if (LeftSide < ClampLeft)
            {
                position.X = ClampLeft + screenCenter.X;
            }
            if (RightSide > ClampRight)
            {
                position.X = ClampRight - screenCenter.X;
            }
            if (BottomSide > ClampBottom)
            {
                position.Y = ClampBottom - screenCenter.Y;
            }
            if (TopSide < ClampTop)
            {
                position.Y = ClampTop + screenCenter.Y;
            }

            //Far out clamps
            if (LeftSide <= ClampLeft && RightSide >= ClampRight)
            {
                position.X = ClampLeft + ((ClampRight - ClampLeft) / 2);
            }
            if (TopSide <= ClampTop && BottomSide >= ClampBottom)
            {
                position.Y = ClampTop + ((ClampBottom - ClampTop) / 2);
            }
        }

        /// <summary>
        /// World to screen pixels: with position (100,100), zoom 2 and center (200,150), world
        /// (100,100) maps to (400,300), the middle of an 800x600 viewport.
        /// </summary>
        public static Vector2 relPos(Vector2 pos)
        {
            return (pos - position + screenCenter) * zoom;
        }
        public static Rectangle relRec(Rectangle rec)
        {
            // Same mapping for the corner, with the size scaled by zoom; each value is truncated
            // to int, so sub-pixel offsets are dropped.
            return new Rectangle((int)((rec.X - position.X + screenCenter.X) * zoom), (int)((rec.Y - position.Y + screenCenter.Y) * zoom), (int)(rec.Width * zoom), (int)(rec.Height * zoom));
        }

        public static Vector2 mousePos
        {
            get
            {
                return screenToWorld(new Vector2(Global.mouse.X, Global.mouse.Y));
            }
        }

        public static Vector2 screenToWorld(Vector2 pos)
        {
            // Reverses those steps using the window client size: screen (400,300) in an 800x600
            // window at zoom 2 with position (100,100) gives (100,100).
            return ((pos - new Vector2(Global.game.Window.ClientBounds.Width / 2.0f, Global.game.Window.ClientBounds.Height / 2.0f)) / zoom) + position;
        }

        /// <summary>
        /// These overloads fill in defaults and forward; their position parameter hides the static
        /// field, though relPos itself still reads the field.
        /// </summary>
        public static void Draw(Texture2D texture, Vector2 position, Color color)
        {
            Draw(texture, position, null, color, 0, Vector2.Zero, Vector2.One, SpriteEffects.None, 0);
        }
        public static void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color)
        {
            Draw(texture, position, sourceRectangle, color, 0, Vector2.Zero, Vector2.One, SpriteEffects.None, 0);
        }
        public static void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation)
        {
            Draw(texture, position, sourceRectangle, color, rotation, Vector2.Zero, Vector2.One, SpriteEffects.None, 0.0f);
        }
        public static void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin)
        {
            Draw(texture, position, sourceRectangle, color, rotation, origin, Vector2.One, SpriteEffects.None, 0);
        }
        public static void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin,
        Vector2 scale)
        {
            Draw(texture, position, sourceRectangle, color, rotation, origin, scale, SpriteEffects.None, 0);
        }
        public static void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin,
        float scale, SpriteEffects effects, float layerDepth)
        {
            Draw(texture, position, sourceRectangle, color, rotation, origin, new Vector2(scale, scale), effects, layerDepth);
        }
        public static void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin,
        Vector2 scale, SpriteEffects effects, float layerDepth)
        {
            // Scale is multiplied by zoom so the sprite grows with the camera, while rotation and
            // origin pass through unchanged.
            Global.spriteBatch.Draw(texture, relPos(position), sourceRectangle, color, rotation, origin, scale * zoom, effects, layerDepth);
        }
        /// <summary>
        /// The rectangle overloads forward to the last one, which maps the rectangle through
        /// relRec.
        /// </summary>
        public static void Draw(Texture2D texture, Rectangle rectangle, Color color)
        {
            Draw(texture, rectangle, null, color, 0, Vector2.Zero, SpriteEffects.None, 0);
        }
        public static void Draw(Texture2D texture, Rectangle rectangle, Rectangle? sourceRectangle, Color color)
        {
            Draw(texture, rectangle, sourceRectangle, color, 0, Vector2.Zero, SpriteEffects.None, 0);
        }
        public static void Draw(Texture2D texture, Rectangle rectangle, Rectangle? sourceRectangle, Color color, float rotation)
        {
            Draw(texture, rectangle, sourceRectangle, color, rotation, Vector2.Zero, SpriteEffects.None, 0);
        }
        public static void Draw(Texture2D texture, Rectangle rectangle, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin)
        {
            Draw(texture, rectangle, sourceRectangle, color, rotation, origin, SpriteEffects.None, 0);
        }
        public static void Draw(Texture2D texture, Rectangle rectangle, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin,
        SpriteEffects effects)
        {
            Draw(texture, rectangle, sourceRectangle, color, rotation, origin, effects, 0.0f);
        }
        public static void Draw(Texture2D texture, Rectangle rectangle, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin,
        SpriteEffects effects, float layerDepth)
        {
            // Only the destination rectangle is converted; sourceRectangle stays in texture
            // pixels.
            Global.spriteBatch.Draw(texture, relRec(rectangle), sourceRectangle, color, rotation, origin, effects, layerDepth);
        }
    }
}
