/*
 * Holds an editable image as a grid of colors with an undo/redo list of actions, and mirrors the
 * pixels into OpenGL buffers for drawing. Each edit goes through PerformAction, which applies the
 * action to the pixel array, discards any redoable actions, appends the new one and rebuilds the
 * buffers. UndoAction and RedoAction move an index back and forth through that same list. Draw
 * paints a background quad, then one colored quad per pixel from the vertex buffer. The buffers
 * are generated during construction, so an OpenGL context must be current when an image is
 * created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace Pixelz
{
    class WorkingImage
    {
        /// <summary>
        /// Indexed [x, y]; its two dimensions are Width and Height.
        /// </summary>
        private Color[,] pixels;
        private List<Action> actions;
        /// <summary>
        /// Counts the applied actions; entries at or after it have been undone and can be redone.
        /// With 5 actions and two undos it is 3, so GetNumNextActions returns 2.
        /// </summary>
        private int currentActionIndex;
        private uint[] indices;

        public int Width { get { return pixels.GetLength(0); } }
        public int Height { get { return pixels.GetLength(1); } }

        public int GetNumPreviousActions { get { return currentActionIndex; } }
        public int GetNumNextActions { get { return actions.Count - currentActionIndex; } }

        public Color GetPixel(int x, int y)
        {
            return pixels[x, y];
        }

        public void SetPixel(int x, int y, Color color)
        {
            PerformAction(new AcPixelSet(x, y, color, true));
        }

        /// <summary>
        /// -1 marks a buffer name that GenerateBuffers has not yet created, so each buffer is
        /// generated once and reused on later rebuilds.
        /// </summary>
        int VBO = -1, IBO = -1;

        public WorkingImage(string filePath)
        {
            using (Bitmap bmp = new Bitmap(filePath))
                CreateFromBitmap(bmp);

            // The list is created after CreateFromBitmap, which only touches the pixels and the
            // buffers.
            actions = new List<Action>();
        }

        public WorkingImage(Bitmap image)
        {
            CreateFromBitmap(image);

            actions = new List<Action>();
        }

        private void CreateFromBitmap(Bitmap bmp)
        {
            pixels = new Color[bmp.Width, bmp.Height];

            for (int x = 0; x < bmp.Width; x++)
            {
                for (int y = 0; y < bmp.Height; y++)
                {
                    pixels[x, y] = bmp.GetPixel(x, y);
                }
            }

            GenerateBuffers();
        }

        public void PerformAction(Action action)
        {
            // The action changes the pixel array before it is recorded.
            action.PerformAction(this, pixels);

            // Recording a new action after undos drops the undone ones, so a later redo cannot
            // replay an action made against an older state.
            if (currentActionIndex < actions.Count)
                while (currentActionIndex < actions.Count)
                {
                    actions.RemoveAt(currentActionIndex);
                }

            actions.Add(action);
            currentActionIndex++;
            GenerateBuffers();
        }

        public void UndoAction()
        {
            if (currentActionIndex > 0)
            {
                // The last applied action sits at index - 1.
                actions[currentActionIndex - 1].UndoAction(this, pixels);
                currentActionIndex--;
            }
            // Buffers are rebuilt even when there was nothing to undo.
            GenerateBuffers();
        }

        public void RedoAction()
        {
            if (currentActionIndex < actions.Count)
            {
                actions[currentActionIndex].PerformAction(this, pixels);
                currentActionIndex++;
            }
            GenerateBuffers();
        }

        private void GenerateBuffers()
        {
            // generate VBO
            if (VBO == -1)
                VBO = GL.GenBuffer();

            // generate IBO
            if (IBO == -1)
                IBO = GL.GenBuffer();

            // create vertices
            Vector4[] vertices = new Vector4[Width * Height * 8];
            for (int y = 0; y < Height; y++)
                for (int x = 0; x < Width; x++)
                {
                    // Each pixel takes 8 slots, alternating color and position for its four
                    // corners. In a 10-wide image, pixel (2, 1) starts at (2 + 1 * 10) * 8 = 96.
                    int i = (x + y * Width) * 8;
                    // Channels are divided by 255 to get the 0 to 1 floats that the float color
                    // pointer in Draw expects.
                    vertices[i] = new Vector4(pixels[x, y].R / 255f, pixels[x, y].G / 255f, pixels[x, y].B / 255f, pixels[x, y].A / 255f);
                    vertices[i + 2] = new Vector4(pixels[x, y].R / 255f, pixels[x, y].G / 255f, pixels[x, y].B / 255f, pixels[x, y].A / 255f);
                    vertices[i + 4] = new Vector4(pixels[x, y].R / 255f, pixels[x, y].G / 255f, pixels[x, y].B / 255f, pixels[x, y].A / 255f);
                    vertices[i + 6] = new Vector4(pixels[x, y].R / 255f, pixels[x, y].G / 255f, pixels[x, y].B / 255f, pixels[x, y].A / 255f);

                    // The corners run (x, y), (x+1, y), (x+1, y+1), (x, y+1), making a unit square
                    // per pixel in pixel coordinates.
                    vertices[i + 1] = new Vector4(x + 0, y + 0, 0, 0);
                    vertices[i + 3] = new Vector4(x + 1, y + 0, 0, 0);
                    vertices[i + 5] = new Vector4(x + 1, y + 1, 0, 0);
                    vertices[i + 7] = new Vector4(x + 0, y + 1, 0, 0);
                }

            // store to vbo
            GL.BindBuffer(BufferTarget.ArrayBuffer, VBO);
            GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(Vector4.SizeInBytes * vertices.Length), vertices, BufferUsageHint.DynamicDraw);
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

            indices = new uint[Width * Height * 4];

            for (uint i = 0; i < indices.Length; i++)
                indices[i] = i;

            GL.BindBuffer(BufferTarget.ElementArrayBuffer, IBO);
            GL.BufferData(BufferTarget.ElementArrayBuffer, (IntPtr)(sizeof(uint) * indices.Length), indices, BufferUsageHint.DynamicDraw);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
        }

        public void Draw(Vector2 position, float scale, View view)
        {
            GL.BindTexture(TextureTarget.Texture2D, TextureHandler.GetTexture("Sprites/transparent.png").Id);

            GL.Begin(PrimitiveType.Quads);

            GL.Color4(Color.White);
                    
            GL.TexCoord2(0, 0);
            GL.Vertex2(position.X, position.Y);

            // Texture coordinates grow as Width / 32 and Height / 32, so each 32 image pixels span
            // one unit of the background texture whatever the image size.
            GL.TexCoord2(Width / 32f, 0);
            GL.Vertex2(position.X + (Width * scale), position.Y);

            GL.TexCoord2(Width / 32f, Height / 32f);
            GL.Vertex2(position.X + (Width * scale), position.Y + (Height * scale));

            GL.TexCoord2(0, Height / 32f);
            GL.Vertex2(position.X, position.Y + (Height * scale));

            GL.End();

            GL.BindTexture(TextureTarget.Texture2D, My.dot.Id);

            GL.EnableClientState(ArrayCap.VertexArray);
            GL.EnableClientState(ArrayCap.ColorArray);

            GL.BindBuffer(BufferTarget.ArrayBuffer, VBO);
            // A stride of two Vector4s walks the interleaved layout: colors start at offset 0, and
            // positions start one Vector4 later and use only its X and Y.
            GL.ColorPointer(4, ColorPointerType.Float, Vector4.SizeInBytes * 2, 0);
            GL.VertexPointer(2, VertexPointerType.Float, Vector4.SizeInBytes * 2, Vector4.SizeInBytes);
            
            GL.MatrixMode(MatrixMode.Projection);
            GL.PushMatrix();
            Matrix4 mat = Matrix4.CreateScale(scale) * Matrix4.CreateTranslation(position.X, position.Y, 0);
            GL.MultMatrix(ref mat);
            
            // Positions are in pixel units, so the scale and then the move to position, pushed onto
            // the projection matrix, set on-screen size and place, as for the background quad; it
            // is popped afterwards so later drawing is unaffected.
            GL.DrawArrays(PrimitiveType.Quads, 0, Width * Height * 4);

            GL.PopMatrix();

            // Unbinds the vertex buffer so that later client-side drawing does not read from it.
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
        }
    }
}
