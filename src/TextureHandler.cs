/*
 * Texture2D records a loaded texture's id and pixel size and may treat the image as a horizontal
 * strip of equally wide animation frames. Every texture picks its current frame from one shared
 * static timer. TextureHandler keeps a cache keyed by file name, so each name is loaded only once
 * and later requests get the stored value.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Pixelz
{
    internal struct Texture2D
    {
        public string FileName { get { return fileName; } }
        public bool IsAnimation { get { return isAnimation; } }
        public int NumFrames { get { return numFrames; } }

        public OpenTK.Vector2 Size { get { return new OpenTK.Vector2(size.X, size.Y); } }
        public int Id { get { return id; } }
        public int Width { get { return (int)size.X; } }
        public int Height { get { return (int)size.Y; } }
        /// <summary>
        /// Frames are equal slices of the width: a 256-wide strip with 4 frames gives 64 × height
        /// cells.
        /// </summary>
        public OpenTK.Vector2 CellSize { get { return new OpenTK.Vector2(size.X / numFrames, size.Y); } }
        public float CellWidth { get { return size.X / numFrames; } }
        public float CellHeight { get { return size.Y; } }

        public float MilisecondsPerFrame { get { return milsPerFrame; } set { milsPerFrame = value; } }
        /// <summary>
        /// Converts between frame time and rate: 50 per frame gives 1000 / 50 = 20 frames per
        /// second.
        /// </summary>
        public float FramesPerSecond { get { return 1000.0f / milsPerFrame; } set { milsPerFrame = 1000.0f / value; } }

        //static
        static double Timer;
        /// <summary>
        /// One timer serves all textures and is read in the same units as milsPerFrame, so
        /// animations with equal frame times stay in step.
        /// </summary>
        public static void UpdateTimer(double newTime) { Timer = newTime; }
        /// <summary>
        /// Example: Timer 275, 50 per frame and 4 frames give (int)(5.5) = 5, and 5 % 4 = 1.
        /// </summary>
        public int CurrentFrame { get { return (int)(Timer / milsPerFrame) % numFrames; } }
        /// <summary>
        /// Frame 1 of 64-wide cells starts at x = 64 in the strip.
        /// </summary>
        public RectangleF CurrentCellRec { get { return new RectangleF(CurrentFrame * CellWidth, 0, CellWidth, CellHeight); } }

        /// <summary>
        /// A default-constructed Texture2D has zero size and so counts as null.
        /// </summary>
        public bool IsNull { get { return size == OpenTK.Vector2.Zero; } }

        int id;
        OpenTK.Vector2 size;

        string fileName;

        //ANIMATION CONTAINTS
        bool isAnimation;
        int numFrames;
        float milsPerFrame;

        /// <summary>
        /// A single frame makes CurrentFrame always 0, since any integer % 1 is 0, and
        /// CurrentCellRec then covers the whole image.
        /// </summary>
        public Texture2D(string fileName, int id, int width, int height)
        {
            this.fileName = fileName;
            this.id = id;
            size = new OpenTK.Vector2(width, height);
            isAnimation = false;
            numFrames = 1;
            milsPerFrame = 1.0f;
        }

        public Texture2D(string fileName, int id, int stripWidth, int stripHeight, int numFrames, float milsPerFrame = 50)
        {
            this.fileName = fileName;
            this.id = id;
            size = new OpenTK.Vector2(stripWidth, stripHeight);
            isAnimation = true;
            this.numFrames = numFrames;
            this.milsPerFrame = milsPerFrame;
        }
    }

    internal class TextureHandler
    {
        static Dictionary<string, Texture2D> textures;
        public static Texture2D GetTexture(string fileName)
        {
            // Created on first use. Keys are compared as exact strings, so two spellings of the
            // same path load and cache separately.
            if (textures == null) textures = new Dictionary<string, Texture2D>();

            if (textures.ContainsKey(fileName)) return textures[fileName];
            else
            {
                // If loading throws, nothing is added and the same name is tried again on the next
                // call.
                textures.Add(fileName, ContentPipe.LoadTexture(fileName, true));
                return textures[fileName];
            }
        }
    }
}
