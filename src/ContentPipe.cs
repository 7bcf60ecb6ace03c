/*
 * Loads an image under the Content folder into a new OpenGL texture and wraps it in a Texture2D. A
 * file in the same folder, named after the image plus "Info.ani", marks the image as animated. Its
 * first line is parsed as a count and passed, together with 50f, to the animated Texture2D
 * constructor. The new texture is left bound on return, and the pixelated flag picks nearest or
 * linear filtering. A missing image file raises an ArgumentException carrying the path.
 */
using System;
using System.Drawing;
using OpenTK.Graphics.OpenGL;
using System.IO;

namespace Pixelz
{
    class ContentPipe
    {
        public static Texture2D LoadTexture(string filename, bool pixelated = true)
        {
            string path = "Content/" + filename;
            //1. Check if path is empty
            if (path == "")
                throw new ArgumentException(path);

            //2. Check if file exists at the given path
            if (!System.IO.File.Exists(path))
                throw new ArgumentException(path);

            bool animated = false;
            int animatedAmount = 1;
            string fileWOext = Path.GetFileNameWithoutExtension(path);
            string dirctory = Path.GetDirectoryName(path);
            // For "Sprites/hero.png" this looks for Content/Sprites/heroInfo.ani.
            string animationFile = dirctory + "/" + fileWOext + "Info.ani";
            if (File.Exists(animationFile))
            {
                using (StreamReader sr = new StreamReader(animationFile))
                {
                    // If the first line is missing or not an integer, the texture stays static
                    // with one frame; TryParse sets the value to 0 on failure, hence the reset to
                    // 1.
                    if (!int.TryParse(sr.ReadLine(), out animatedAmount))
                    {
                        animatedAmount = 1;
                        animated = false;
                    }
                    else
                        animated = true;
                }
            }

            //3. Create texture on gpu
            int id = GL.GenTexture();
            // Binding here is what makes the TexImage2D and TexParameter calls below apply to this
            // texture.
            GL.BindTexture(TextureTarget.Texture2D, id);

            Texture2D finnishedTexture;

            //4. Load bitmap
            using (Bitmap bitmap = new Bitmap(path))
            {
                //5. Update texture data
                System.Drawing.Imaging.BitmapData data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                // Pixels are locked as 32bpp ARGB, which is stored in memory as B, G, R, A bytes
                // on little-endian machines, so Bgra is the matching source format.
                GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, data.Width, data.Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);

                if (!animated)
                    finnishedTexture = new Texture2D(filename, id, data.Width, data.Height);
                else
                    finnishedTexture = new Texture2D(filename, id, data.Width, data.Height, animatedAmount, 50f);

                // Unlocking comes after the Texture2D is built because the width and height are
                // read from the locked data.
                bitmap.UnlockBits(data);
            }

            // The filters are set on the still-bound texture; nearest keeps hard pixel edges when
            // scaled, and linear smooths them.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, pixelated ? (int)TextureMinFilter.Nearest : (int)TextureMinFilter.Linear);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, pixelated ? (int)TextureMagFilter.Nearest : (int)TextureMagFilter.Linear);

            return finnishedTexture;
        }
    }
}
