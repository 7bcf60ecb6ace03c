/*
 * Keeps a pixel canvas as a flat Color buffer (texture), edits it from mouse and keyboard input
 * with several tools, and rebuilds the Global.picture texture from that buffer at the start of
 * every Update. Update reads the pointer as a canvas pixel, with each pixel shown 10 world units
 * wide. It sends presses to the tool chosen in tool; the pencil, line, rectangle, fill and noise
 * tools all write through ChangeColor. Snapshots of the buffer go into historyPoints after each
 * finished edit, and Undo restores the one before the last. LoadContent must run first, because
 * Update disposes Global.picture and reads historyPoints. SetPicture, ResizePicture and New
 * replace the buffer and reset the history.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pixelz
{
    public class DrawHandler
    {
        /// <summary>
        /// AddHistory trims the list to at most this many snapshots, dropping the oldest first.
        /// </summary>
        private static int MaxHistory = 255;
        /// <summary>
        /// When true, ChangeColor blends the new colour over the old one by the new colour's alpha
        /// instead of overwriting it.
        /// </summary>
        public static bool replaceColor = false;

        /// <summary>
        /// Pixel size of the buffer; SetPicture, ResizePicture and New change it together with the
        /// buffer.
        /// </summary>
        public static int Width = 32;

        public static int Height = 32;

        /// <summary>
        /// Tile size in pixels, used to split the canvas into the cells that CopyCellTo copies.
        /// </summary>
        public static int cellWidth = 16;

        public static int cellHeight = 16;

        /// <summary>
        /// Passed to NoiseBucket as the range of its random brightness offset.
        /// </summary>
        public static int noiseAmount = 15;

        /// <summary>
        /// Integer division, so a partial tile at the edge is not counted. Example: Width 40 with
        /// cellWidth 16 gives 2.
        /// </summary>
        public static int CellsAccross { get { return Width / cellWidth; } }
        public static int CellsDown { get { return Height / cellHeight; } }

        /// <summary>
        /// The canvas spans Width*10 by Height*10 world units because each pixel is drawn 10 units
        /// wide, so a 32x32 picture covers a 320x320 rectangle.
        /// </summary>
        public static bool MouseInside { get { Vector2 mouseReal = View.mousePos; Rectangle canvas = new Rectangle(0, 0, Width * 10, Height * 10); return canvas.Contains((int)mouseReal.X, (int)mouseReal.Y); } }

        /// <summary>
        /// Same test for the previous frame's pointer, whose screen position is first converted to
        /// world units.
        /// </summary>
        public static bool LastMouseInside { get { Vector2 mouseReal = View.screenToWorld(new Vector2(Global.lastMouse.X, Global.lastMouse.Y)); Rectangle canvas = new Rectangle(0, 0, Width * 10, Height * 10); return canvas.Contains((int)mouseReal.X, (int)mouseReal.Y); } }

        #region Variables

        public static Color colorPrimary;
        public static Color colorSecondary;

        /// <summary>
        /// Set while a pencil stroke changes at least one pixel. It is cleared when a button goes
        /// down and read when the button comes up.
        /// </summary>
        private static bool hasChangedPicture = false;

        /// <summary>
        /// Start pixel of a rectangle or line drag; (-1,-1) marks that there is no usable start.
        /// getPicture also reads it for the live line preview.
        /// </summary>
        private static Point mouseBeginPoint = Point.Zero;

        /// <summary>
        /// The pixels every tool edits; Global.picture is only rebuilt from it, never edited
        /// directly.
        /// </summary>
        public static Color[] texture;
        public static Tools tool;

        /// <summary>
        /// After each AddHistory, the last entry equals the current buffer, which is why Undo
        /// restores the second-to-last one.
        /// </summary>
        public static List<Color[]> historyPoints;

        /// <summary>
        /// Kept so that the next getPicture call can dispose it before making a new one.
        /// </summary>
        private static Texture2D preview;

        #endregion

        public static void ChangedClientBounds(Rectangle clientBounds)
        {

        }

        /// <summary>
        /// Builds a transparent canvas and records it as the first snapshot, so Undo always has a
        /// base state to return to.
        /// </summary>
        public static void LoadContent()
        {
            Global.picture = new Texture2D(Global.graphics, Width, Height);
            texture = new Color[Width * Height];
            for (int i = 0; i < Width * Height; i++)
            {
                texture[i] = Color.TransparentBlack;
            }
            Global.picture.SetData(texture);

            colorPrimary = Color.Black;
            colorSecondary = Color.White;

            historyPoints = new List<Color[]>();
            AddHistory();
        }

        public static void Update(GameTime gameTime)
        {
            // A zero dimension would give an empty buffer and texture, so it is reported at once.
            if (Width == 0 || Height == 0)
            {
                throw new Exception("Is a null texture");
            }

            // Sets the bottom-right tile index; with a 32x32 picture and 16-pixel tiles this is
            // (1,1).
            AnimationHandler.endPos = new Point(CellsAccross - 1, CellsDown - 1);

            // A new Texture2D is created every frame from the buffer, so Global.picture always
            // reflects edits made on the previous frame; the one it replaces is disposed.
            Global.picture.Dispose();
            Global.picture = new Texture2D(Global.graphics, Width, Height);
            Global.picture.SetData(texture);

            // Pointer in world units and the canvas pixel under it, at 10 units per pixel.
            Vector2 mouseReal = View.mousePos;
            Point mouseGrid = Global.gridPos(mouseReal, 10, 10);

            // Canvas input is ignored while the pointer is over the toolbar or the colour picker.
            if (!ToolBar.MouseInside && !ColorPicker.MouseInside)
            {
                // With Ctrl held, a click inside the canvas picks the colour under the pointer:
                // left into the primary colour, right into the secondary.
                if (Global.KeyDown(Keys.LeftControl) || Global.KeyDown(Keys.RightControl))
                {
                    if (Global.MouseLeftPressed() && MouseInside)
                        colorPrimary = GetColor(mouseGrid.X, mouseGrid.Y);
                    if (Global.MouseRightPressed() && MouseInside)
                        colorSecondary = GetColor(mouseGrid.X, mouseGrid.Y);
                } else
                {
                    if (tool == Tools.Pencil)
                    {
                        // If a button was already held on the last frame inside the canvas, the
                        // segment starts at last frame's pointer, so fast moves leave an unbroken
                        // line. Otherwise it starts at the current pixel, which gives a single
                        // dot.
                        Vector2 lastMouse = (Global.lastMouse.LeftButton == ButtonState.Pressed || Global.lastMouse.RightButton == ButtonState.Pressed) && LastMouseInside ?
                            View.screenToWorld(new Vector2(Global.lastMouse.X, Global.lastMouse.Y)) : mouseReal;
                        Point lastMouseGrid = Global.gridPos(lastMouse, 10, 10);

                        // A new press starts a new stroke, so the change flag from the previous
                        // stroke is dropped.
                        if (Global.MouseLeftPressed() || Global.MouseRightPressed())
                        {
                            hasChangedPicture = false;
                        }

                        // Draws only when the pointer reached another pixel or the button was just
                        // pressed, so holding still does not redraw. DrawLine reports whether any
                        // pixel fell inside the canvas, and the OR keeps an earlier true.
                        if (Global.MouseLeftDown() && (lastMouseGrid != mouseGrid || Global.MouseLeftPressed()))
                        {
                            hasChangedPicture = DrawLine(lastMouseGrid, mouseGrid, colorPrimary) || hasChangedPicture;
                        }

                        if (Global.MouseRightDown() && (lastMouseGrid != mouseGrid || Global.MouseRightPressed()))
                        {
                            hasChangedPicture = DrawLine(lastMouseGrid, mouseGrid, colorSecondary) || hasChangedPicture;
                        }

                        // One snapshot covers the whole stroke, and only if it touched the canvas.
                        if (Global.MouseLeftReleased() || Global.MouseRightReleased())
                        {
                            if (hasChangedPicture)
                            {
                                AddHistory();
                            }
                        }
                    }
                    else if (tool == Tools.PaintBucket)
                    {
                        // The fill is skipped when the clicked pixel already has the fill colour;
                        // a snapshot is recorded either way.
                        if (Global.MouseLeftPressed() && MouseInside)
                        {
                            if (GetColor(mouseGrid.X, mouseGrid.Y) != colorPrimary)
                            {
                                PaintBucket(mouseGrid.X, mouseGrid.Y, GetColor(mouseGrid.X, mouseGrid.Y), true, 5000);
                            }
                            AddHistory();
                        }
                        if (Global.MouseRightPressed() && MouseInside)
                        {
                            if (GetColor(mouseGrid.X, mouseGrid.Y) != colorSecondary)
                            {
                                PaintBucket(mouseGrid.X, mouseGrid.Y, GetColor(mouseGrid.X, mouseGrid.Y), false, 5000);
                            }
                            AddHistory();
                        }
                    } else if (tool == Tools.Rectangle)
                    {
                        // A press outside the canvas stores (-1,-1), so the matching release draws
                        // nothing.
                        if (Global.MouseLeftPressed())
                        {
                            if (MouseInside)
                                mouseBeginPoint = mouseGrid;
                            else mouseBeginPoint = new Point(-1, -1);
                        }
                        else if (Global.MouseLeftReleased() && MouseInside && mouseBeginPoint != new Point(-1, -1))
                        {
                            // Corners are ordered so the loops run forward. Example: start (5,2)
                            // and release at (1,7) give begin (1,2) and end (5,7), which fills 5
                            // by 6 = 30 pixels.
                            Point mouseBegin = new Point(Math.Min(mouseBeginPoint.X, mouseGrid.X), Math.Min(mouseBeginPoint.Y, mouseGrid.Y));
                            Point mouseEnd = new Point(Math.Max(mouseBeginPoint.X, mouseGrid.X), Math.Max(mouseBeginPoint.Y, mouseGrid.Y));
                            for (int x = mouseBegin.X; x <= mouseEnd.X; x++)
                                for (int y = mouseBegin.Y; y <= mouseEnd.Y; y++)
                                    ChangeColor(x, y, colorPrimary);

                            AddHistory();
                        }

                        // The right button repeats the rectangle logic with the secondary colour.
                        if (Global.MouseRightPressed())
                        {
                            if (MouseInside)
                                mouseBeginPoint = mouseGrid;
                            else mouseBeginPoint = new Point(-1, -1);
                        }
                        else if (Global.MouseRightReleased() && MouseInside && mouseBeginPoint != new Point(-1, -1))
                        {
                            Point mouseBegin = new Point(Math.Min(mouseBeginPoint.X, mouseGrid.X), Math.Min(mouseBeginPoint.Y, mouseGrid.Y));
                            Point mouseEnd = new Point(Math.Max(mouseBeginPoint.X, mouseGrid.X), Math.Max(mouseBeginPoint.Y, mouseGrid.Y));
                            for (int x = mouseBegin.X; x <= mouseEnd.X; x++)
                                for (int y = mouseBegin.Y; y <= mouseEnd.Y; y++)
                                    ChangeColor(x, y, colorSecondary);

                            AddHistory();
                        }
                    }
                    else if (tool == Tools.Line)
                    {
                        // The start is taken even outside the canvas; ChangeColor later skips the
                        // pixels that fall off it.
                        if (Global.MouseLeftPressed() || Global.MouseRightPressed())
                        {
                            mouseBeginPoint = mouseGrid;
                        }
                        if (Global.MouseLeftReleased() || Global.MouseRightReleased())
                        {
                            // If the left button was the one released, the primary colour is used;
                            // otherwise the secondary.
                            bool isChanged = DrawLine(mouseBeginPoint, mouseGrid, Global.MouseLeftReleased() ? colorPrimary : colorSecondary);
                            mouseBeginPoint = new Point(-1, -1);
                            if (isChanged)
                                AddHistory();
                        }
                    }
                    else if (tool == Tools.Noise)
                    {
                        // Only the left button starts a noise fill; each click adds one snapshot.
                        if (Global.MouseLeftPressed() && MouseInside)
                        {
                            NoiseBucket(mouseGrid.X, mouseGrid.Y, GetColor(mouseGrid.X, mouseGrid.Y), true, 5000, noiseAmount);
                            AddHistory();
                        }
                    }
                }

                // E copies the tile under the pointer into the next tile to the right, or into the
                // first tile of the next row from the end of a row. Example with 2x2 tiles: tile
                // (1,0) goes to (0,1), and the last tile copies nothing.
                if (Global.KeyPress(Keys.E))
                {
                    Point cell = Global.gridPos(new Vector2(mouseGrid.X, mouseGrid.Y), cellWidth, cellHeight);
                    if (cell.X >= 0 && cell.X < CellsAccross && cell.Y >= 0 && cell.Y < CellsDown)
                    {
                        if (cell.X < CellsAccross - 1)
                        {
                            CopyCellTo(cell, new Point(cell.X + 1, cell.Y));
                        } else if (cell.Y < CellsDown - 1)
                        {
                            CopyCellTo(cell, new Point(0, cell.Y + 1));
                        }
                    }
                }
            }

            // Ctrl+Shift is caught by this empty branch, so it triggers neither the Shift tile
            // copies nor the Ctrl shortcuts. Everything from here on runs even with the pointer
            // over the toolbar or colour picker.
            if ((Global.KeyDown(Keys.LeftControl) || Global.KeyDown(Keys.RightControl)) && 
                (Global.KeyDown(Keys.LeftShift) || Global.KeyDown(Keys.RightShift)))
            {

            } else
            {
                // Shift plus an arrow key copies the tile under the pointer into its neighbour in
                // that direction, if that neighbour exists.
                if (Global.KeyDown(Keys.LeftShift) || Global.KeyDown(Keys.RightShift))
                {
                    Point cell = Global.gridPos(new Vector2(mouseGrid.X, mouseGrid.Y), cellWidth, cellHeight);
                    // As with E, only a tile inside the canvas is copied.
                    bool cellInside = cell.X >= 0 && cell.X < CellsAccross && cell.Y >= 0 && cell.Y < CellsDown;

                    // Each guard keeps the target tile inside the grid; e.g. Up is ignored on the
                    // top row.
                    if (Global.KeyPress(Keys.Up) && cellInside && cell.Y > 0)
                    {
                        CopyCellTo(cell, new Point(cell.X, cell.Y - 1));
                    }
                    if (Global.KeyPress(Keys.Left) && cellInside && cell.X > 0)
                    {
                        CopyCellTo(cell, new Point(cell.X - 1, cell.Y));
                    }
                    if (Global.KeyPress(Keys.Down) && cellInside && cell.Y < CellsDown - 1)
                    {
                        CopyCellTo(cell, new Point(cell.X, cell.Y + 1));
                    }
                    if (Global.KeyPress(Keys.Right) && cellInside && cell.X < CellsAccross - 1)
                    {
                        CopyCellTo(cell, new Point(cell.X + 1, cell.Y));
                    }
                } else
                {
                    if (Global.KeyDown(Keys.LeftControl) || Global.KeyDown(Keys.RightControl))
                    {
                        // Ctrl+Z steps back one snapshot.
                        if (Global.KeyPress(Keys.Z)) Undo();
                        // Brightens each channel by 5, clamped to 255 (R 253 becomes 255). The
                        // three-channel constructor makes the colour fully opaque, so the alpha is
                        // reset here and for Down.
                        if (Global.KeyPress(Keys.Up)) colorPrimary = new Color((byte)Math.Min(255, colorPrimary.R + 5),
                            (byte)Math.Min(255, colorPrimary.G + 5), (byte)Math.Min(255, colorPrimary.B + 5));
                        if (Global.KeyPress(Keys.Down)) colorPrimary = new Color((byte)Math.Max(0, colorPrimary.R - 5),
                            (byte)Math.Max(0, colorPrimary.G - 5), (byte)Math.Max(0, colorPrimary.B - 5));

                        // Random.Next excludes its upper bound, so each channel falls in 0..254.
                        if (Global.KeyPress(Keys.R)) colorPrimary = new Color((byte)Global.rand.Next(0, 255), (byte)Global.rand.Next(0, 255), (byte)Global.rand.Next(0, 255));

                        // Comma and period lower or raise the primary alpha in steps of 8, clamped
                        // to 0..255.
                        if (Global.KeyPress(Keys.OemComma)) colorPrimary.A = (byte)Math.Max(colorPrimary.A - 8, 0);
                        if (Global.KeyPress(Keys.OemPeriod)) colorPrimary.A = (byte)Math.Min(colorPrimary.A + 8, 255);
                    }
                }
            }
        }

        /// <summary>
        /// Draws an outline around the pixel under the pointer using four thin bars, only when the
        /// pointer is on the canvas and not over the toolbar or colour picker.
        /// </summary>
        public static void Draw(GameTime gameTime)
        {
            Vector2 mouseReal = View.mousePos;
            Point mouseGrid = Global.gridPos(mouseReal, 10, 10);
            if (!ToolBar.MouseInside && !ColorPicker.MouseInside && mouseGrid.X >= 0 && mouseGrid.X < Width && mouseGrid.Y >= 0 && mouseGrid.Y < Height)
            {
                // The outline colour moves between red and green with Global.Pulsate.
                Color color = Color.Lerp(Color.Red, Color.Green, Global.Pulsate(0, 1, 2));
                // Left edge. The bar's thickness is scaled by 1/View.zoom so its on-screen width
                // stays the same at any zoom, and its length is the 10-unit pixel size.
                View.Draw(Global.dotSprite,
                    new Vector2(mouseGrid.X * 10, mouseGrid.Y * 10), 
                    null, 
                    color,
                    0.0f,
                    Vector2.Zero,
                    new Vector2(1.0f / View.zoom, 10),
                    SpriteEffects.None,
                    0.0f);

                // Top edge, with the same thin-by-10 scaling turned sideways.
                View.Draw(Global.dotSprite,
                    new Vector2(mouseGrid.X * 10, mouseGrid.Y * 10),
                    null,
                    color,
                    0.0f,
                    Vector2.Zero,
                    new Vector2(10, 1.0f / View.zoom),
                    SpriteEffects.None,
                    0.0f);

                // Right edge, shifted in by its own thickness so it stays inside the pixel's
                // 10-unit square.
                View.Draw(Global.dotSprite,
                    new Vector2(mouseGrid.X * 10 + 10 - 1.0f / View.zoom, mouseGrid.Y * 10),
                    null,
                    color,
                    0.0f,
                    Vector2.Zero,
                    new Vector2(1.0f / View.zoom, 10),
                    SpriteEffects.None,
                    0.0f);

                // Bottom edge, shifted up the same way.
                View.Draw(Global.dotSprite,
                    new Vector2(mouseGrid.X * 10, mouseGrid.Y * 10 + 10 - 1.0f / View.zoom),
                    null,
                    color,
                    0.0f,
                    Vector2.Zero,
                    new Vector2(10, 1.0f / View.zoom),
                    SpriteEffects.None,
                    0.0f);

            }
        }
        /// <summary>
        /// Recursive four-way flood fill that replaces every connected pixel equal to
        /// toChangeColor. The level argument caps recursion depth at the value passed (5000 from
        /// Update), so a large region may be only partly filled. A pixel that still matches after
        /// painting, as when replaceColor blends in a transparent colour, ends the flood there.
        /// </summary>
        private static void PaintBucket(int x, int y, Color toChangeColor, bool primary, int level)
        {
            if (level == 0) return;
            ChangeColor(x, y, primary ? colorPrimary : colorSecondary);
            if (GetColor(x, y) == toChangeColor) return;

            // Each neighbour is bounds-checked before GetColor, which does no bounds check itself.
            // Every step down adds a stack frame, so the depth limit also bounds stack use.
            if (x > 0)
            {
                if (GetColor(x - 1, y) == toChangeColor)
                    PaintBucket(x - 1, y, toChangeColor, primary, level - 1);
            }

            if (y > 0)
            {
                if (GetColor(x, y - 1) == toChangeColor)
                    PaintBucket(x, y - 1, toChangeColor, primary, level - 1);
            }

            if (x < Width - 1)
            {
                if (GetColor(x + 1, y) == toChangeColor)
                    PaintBucket(x + 1, y, toChangeColor, primary, level - 1);
            }

            if (y < Height - 1)
            {
                if (GetColor(x, y + 1) == toChangeColor)
                    PaintBucket(x, y + 1, toChangeColor, primary, level - 1);
            }
        }

        /// <summary>
        /// Same flood as PaintBucket, but each pixel gets toChangeColor shifted by one random
        /// offset in [-amount, amount) on all three channels. A pixel only stops matching once its
        /// shifted colour differs; while it still equals toChangeColor it may be revisited
        /// until level runs out.
        /// </summary>
        private static void NoiseBucket(int x, int y, Color toChangeColor, bool primary, int level, int amount)
        {
            // Unlike PaintBucket there is no early return after painting, so all four neighbours
            // are always tested.
            if (level == 0) return;

            // Random.Next excludes the upper bound, so with amount 15 the offset is -15..14. An
            // offset of 0 leaves the pixel equal to toChangeColor.
            int offset = Global.rand.Next(-amount, amount);
            // Each channel is clamped to 0..255. Example: R = 250 with offset +10 becomes 255.
            ChangeColor(x, y, new Color((byte)Math.Max(0, Math.Min(255, toChangeColor.R + offset)), (byte)Math.Max(0, Math.Min(255, toChangeColor.G + offset)), (byte)Math.Max(0, Math.Min(255, toChangeColor.B + offset)), toChangeColor.A));

            if (x > 0)
            {
                if (GetColor(x - 1, y) == toChangeColor)
                    NoiseBucket(x - 1, y, toChangeColor, primary, level - 1, amount);
            }

            if (y > 0)
            {
                if (GetColor(x, y - 1) == toChangeColor)
                    NoiseBucket(x, y - 1, toChangeColor, primary, level - 1, amount);
            }

            if (x < Width - 1)
            {
                if (GetColor(x + 1, y) == toChangeColor)
                    NoiseBucket(x + 1, y, toChangeColor, primary, level - 1, amount);
            }

            if (y < Height - 1)
            {
                if (GetColor(x, y + 1) == toChangeColor)
                    NoiseBucket(x, y + 1, toChangeColor, primary, level - 1, amount);
            }
        }

        /// <summary>
        /// Draws onto the canvas buffer at its current size.
        /// </summary>
        public static bool DrawLine(Point point1, Point point2, Color color)
        {
            return DrawLine(point1, point2, color, texture, new Point(Width, Height));
        }

        /// <summary>
        /// Steps along the longer axis one pixel at a time and rounds the other coordinate. Returns
        /// true if at least one pixel fell inside texSize, so lines partly off the canvas still
        /// count as changes.
        /// </summary>
        public static bool DrawLine(Point point1, Point point2, Color color, Color[] textureApply, Point texSize)
        {
            bool output = false;
            // Ordering by X makes the shallow-line loop run left to right.
            Point pointStart = point1.X <= point2.X ? point1 : point2;
            Point pointEnd = point1.X <= point2.X ? point2 : point1;

            // Float division: a vertical line gives infinity, and equal points give NaN. Both fail
            // the test below and go to the else branch.
            float gradient = (pointEnd.Y - pointStart.Y) / (float)(pointEnd.X - pointStart.X);

            if (Math.Abs(gradient) <= 1 && pointStart.X != pointEnd.X)
            {
                for (int x = pointStart.X; x <= pointEnd.X; x++)
                {
                    // The cast truncates toward zero, so adding ±0.5 rounds to nearest. Example
                    // (0,0) to (4,2): gradient 0.5 gives y = 0,1,1,2,2 for x = 0..4.
                    int dy = (int)((x - pointStart.X) * gradient + (gradient > 0 ? 0.5f : -0.5f));
                    output = ChangeColor(x, pointStart.Y + dy, color, textureApply, texSize) || output;
                }
            } else
            {
                if (pointStart.Y != pointEnd.Y)
                {
                    // Steep lines are reordered by Y, and the X offset per row is found the same
                    // way.
                    Point pointStart2 = point1.Y <= point2.Y ? point1 : point2;
                    Point pointEnd2 = point1.Y <= point2.Y ? point2 : point1;

                    gradient = (pointEnd2.X - pointStart2.X) / (float)(pointEnd2.Y - pointStart2.Y);

                    for (int y = pointStart2.Y; y <= pointEnd2.Y; y++)
                    {
                        int dx = (int)((y - pointStart2.Y) * gradient + (gradient > 0 ? 0.5f : -0.5f));
                        output = ChangeColor(pointStart2.X + dx, y, color, textureApply, texSize) || output;
                    }
                } else
                {
                    // Only two equal end points reach this branch, and they are drawn as one
                    // pixel.
                    if (point1 == point2)
                    {
                        output = ChangeColor(point1.X, point1.Y, color, textureApply, texSize) || output;
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// Writes to the canvas buffer at its current size.
        /// </summary>
        public static bool ChangeColor(int x, int y, Color color)
        {
            return ChangeColor(x, y, color, texture, new Point(Width, Height));
        }

        public static bool ChangeColor(int x, int y, Color color, Color[] textureApply, Point size)
        {
            // Out-of-range coordinates write nothing and return false; this lets lines and fills
            // run off the edge.
            if (x >= 0 && x < size.X && y >= 0 && y < size.Y)
            {
                Color prevColor = textureApply[Global.gridToTexture(new Point(x, y), Width, Height)];
                if (replaceColor)
                {
                    // Lerp by the new alpha, keeping the higher of the two alphas. Example: white
                    // under black at alpha 128 becomes about mid grey at alpha 255.
                    textureApply[Global.gridToTexture(new Point(x, y), Width, Height)] = new Color(
                        Color.Lerp(prevColor, color, color.A / 255.0f),
                        Math.Max(prevColor.A, color.A));
                } else
                {
                    textureApply[Global.gridToTexture(new Point(x, y), Width, Height)] = color;

                }
                // True for any in-range pixel, even if the colour it already had was the same.
                return true;
            } else return false;
        }

        /// <summary>
        /// No bounds check; callers must pass a pixel inside the canvas.
        /// </summary>
        public static Color GetColor(int x, int y)
        {
            return texture[Global.gridToTexture(new Point(x, y), Width, Height)];
        }

        /// <summary>
        /// Callers follow this with AddHistory so that Undo still has a base state.
        /// </summary>
        public static void ClearHistory()
        {
            historyPoints = new List<Color[]>();
        }

        public static void AddHistory()
        {
            // A copy is stored so later edits to the buffer do not alter the snapshot. The local
            // name hides the field, hence the DrawHandler. prefix.
            Color[] texture = new Color[Width * Height];
            DrawHandler.texture.CopyTo(texture, 0);
            historyPoints.Add(texture);

            // With MaxHistory 255, the 256th snapshot pushes out the oldest one.
            while (historyPoints.Count > MaxHistory)
            {
                historyPoints.RemoveAt(0);
            }
        }

        /// <summary>
        /// Example: with snapshots [A,B,C] and the buffer at C, B is copied in and the list becomes
        /// [A,B]. With a single snapshot nothing happens. Any edits made since the last snapshot
        /// are overwritten, and the change appears once the next Update rebuilds the texture.
        /// </summary>
        public static void Undo()
        {
            if (historyPoints.Count > 1)
            {
                historyPoints[historyPoints.Count - 2].CopyTo(DrawHandler.texture, 0);
                historyPoints.RemoveAt(historyPoints.Count - 1);
            }
        }

        /// <summary>
        /// Updates the Texture2D Global.picture with the texture
        /// </summary>
        public static void UpdatePicture()
        {
            Global.picture.Dispose();
            Global.picture = new Texture2D(Global.graphics, Width, Height);
            Global.picture.SetData(texture);
        }

        /// <summary>
        /// Returns a copy of the picture with a live line preview while the line tool is being
        /// dragged. It reads Global.picture, not the buffer, so it shows the state as of the last
        /// rebuild.
        /// </summary>
        public static Texture2D getPicture()
        {
            Point mouseGrid = Global.gridPos(View.mousePos, 10, 10);

            Color[] texture = new Color[Width * Height];
            Global.picture.GetData(texture);

            // The preview line goes only into the local copy, so the buffer stays untouched until
            // the button is released.
            if (tool == Tools.Line && (Global.MouseLeftDown() || Global.MouseRightDown()))
            {
                DrawLine(mouseBeginPoint, mouseGrid, Global.MouseLeftDown() ? colorPrimary : colorSecondary,
                    texture, new Point(Width, Height));
            }

            // The previous frame's preview has been drawn by now, so it is disposed.
            if (preview != null) preview.Dispose();
            preview = new Texture2D(Global.graphics, Width, Height);
            preview.SetData(texture);
            return preview;
        }

        /// <summary>
        /// Sets the picture of the program to a picture
        /// </summary>
        /// <param name="picture"></param>
        public static void SetPicture(Texture2D picture)
        {
            // The canvas adopts the loaded picture's size. The history is reset, so Undo cannot
            // return to the image that was there before.
            Width = picture.Width;
            Height = picture.Height;

            texture = new Color[Width * Height];
            picture.GetData(texture);

            UpdatePicture();
            ClearHistory();
            AddHistory();
        }

        /// <summary>
        /// Saves the picture to a path
        /// </summary>
        /// <param name="path"></param>
        public static void SaveTo(string path)
        {
            // The texture is rebuilt first so edits since the last Update are included. The
            // extension check is case-insensitive, and any other extension saves nothing.
            UpdatePicture();
            string extension = System.IO.Path.GetExtension(path).ToLower();
            if (extension == ".png")
            {
                Global.picture.Save(path, Microsoft.Xna.Framework.Graphics.ImageFileFormat.Png);
            }
            else if (extension == ".jpg" || extension == ".jpeg")
            {
                Global.picture.Save(path, Microsoft.Xna.Framework.Graphics.ImageFileFormat.Jpg);
            }
        }

        /// <summary>
        /// Resizes the picture
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public static void ResizePicture(int width, int height)
        {
            // Old pixels keep their coordinates, so a size change crops or pads with transparent
            // pixels. Example: 32x32 to 40x16 drops rows 16..31 and adds transparent columns
            // 32..39. The source is read from Global.picture rather than the buffer.
            Color[] texture = new Color[Width * Height];
            Global.picture.GetData(texture);
            DrawHandler.texture = new Color[width * height];
            for (int x = 0; x < width; x++)
                for (int y = 0; y < height; y++)
                {
                    if (x < Width && y < Height)
                    {
                        DrawHandler.texture[Global.gridToTexture(new Point(x, y), width, height)] =
                            texture[Global.gridToTexture(new Point(x, y), Width, Height)];
                    } else
                    {
                        DrawHandler.texture[Global.gridToTexture(new Point(x, y), width, height)] = Color.TransparentBlack;
                    }
                }
            
            // The old size is changed only after the copy, because the source indexing above needs
            // it.
            Width = width;
            Height = height;

            UpdatePicture();
            ClearHistory();
            AddHistory();
        }

        /// <summary>
        /// Copies a cellWidth by cellHeight block between tile indices with no bounds check, so
        /// callers must pass tiles inside the grid. Every call records a snapshot.
        /// </summary>
        public static void CopyCellTo(Point cellSource, Point cellDest)
        {
            for (int x = 0; x < cellWidth; x++)
                for (int y = 0; y < cellHeight; y++)
                {
                    texture[Global.gridToTexture(new Point(cellDest.X*cellWidth +x, cellDest.Y*cellHeight + y), Width, Height)]
                        = texture[Global.gridToTexture(new Point(cellSource.X*cellWidth+x, cellSource.Y*cellHeight+y), Width, Height)];
                }
            AddHistory();
        }

        /// <summary>
        /// Starts a blank transparent canvas of the given size and resets the history to that one
        /// state.
        /// </summary>
        public static void New(int width, int height)
        {
            Width = width;
            Height = height;
            DrawHandler.texture = new Color[width * height];
            Global.picture.Dispose();
            Global.picture = new Texture2D(Global.graphics, width, height);

            for (int x = 0; x < width; x++)
                for (int y = 0; y < height; y++)
                {
                    DrawHandler.texture[Global.gridToTexture(new Point(x, y), width, height)] = Color.TransparentBlack;
                }

            Global.picture.SetData(texture);
            ClearHistory();
            AddHistory();
            // Disposes the texture made just above and builds it again from the same buffer.
            UpdatePicture();

        }
    }
}
