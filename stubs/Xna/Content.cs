// A plain stand-in for XNA 3.1's ContentManager. There is no content pipeline: a Texture2D is read
// from RootDirectory/name.png beside the program, an Effect is the stand-in that runs no shader,
// and a SpriteFont is one plain GDI+ font whatever the name. Other asset types are left out.
using System;
using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        public string RootDirectory { get; set; }

        public T Load<T>(string assetName)
        {
            object asset;
            if (typeof(T) == typeof(Texture2D))
                asset = Texture2D.FromFile(null, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RootDirectory, assetName + ".png"));
            else if (typeof(T) == typeof(Effect))
                asset = new Effect();
            else if (typeof(T) == typeof(SpriteFont))
                asset = new SpriteFont();
            else
                throw new NotSupportedException("The XNA stand-in cannot load " + typeof(T).Name + ": " + assetName);
            return (T)asset;
        }
    }
}
