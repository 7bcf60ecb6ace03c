using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

// The editor's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pixelz.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartJoinsTheEditorsParts()
        {
            Editor.Start();

            Assert.True(FormControl.form.Visible);
            Assert.Equal(32, DrawHandler.Width);
            Assert.Equal(32, DrawHandler.Height);
            Assert.All(DrawHandler.texture, c => Assert.Equal(Color.TransparentBlack, c));
            Assert.Single(DrawHandler.historyPoints);

            // Each frame's picture and preview replace the last ones, which are disposed.
            Texture2D picture = Global.picture, preview = DrawHandler.getPicture();
            Editor.Frame();
            DrawHandler.getPicture();
            Assert.Throws<ObjectDisposedException>(() => Global.spriteBatch.Draw(picture, Vector2.Zero, Color.White));
            Assert.Throws<ObjectDisposedException>(() => Global.spriteBatch.Draw(preview, Vector2.Zero, Color.White));
        }
    }
}
