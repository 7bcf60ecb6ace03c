/*
 * Provides static LoadContent, Update and Draw hooks for selection; calling them has no effect.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Pixelz
{
    class Selection
    {
        public static void LoadContent()
        {
            
        }

        public static void Update()
        {

        }

        public static void Draw()
        {

        }
    }
}
