using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Pixelz
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        public Texture2D background;
        public string selectedPath;

        Rectangle lastClientBounds;

        bool paused = false;
        Effect pixelEffect;

        public Game1()
            : base()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            this.IsMouseVisible = true;

            Window.AllowUserResizing = true;

            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Global receives the device, batch and content manager before any content is loaded
            // through it.
            Global.Link(this, GraphicsDevice, spriteBatch, Content);
            Global.LoadContent();
            // Taken after loading so the first Update sees no change and does not fire
            // ChangedClientBounds.
            lastClientBounds = Window.ClientBounds;

            pixelEffect = Content.Load<Effect>("pixelate");
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Allows the game to exit
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back ==
                ButtonState.Pressed) this.Exit();

            // The editor pauses whenever the window is inactive or either dialog holds focus;
            // paused frames skip all input and state updates below, but Draw still runs and dims
            // the screen.
            if (IsActive && !FormControl.form.ContainsFocus && !FormControl.propForm.ContainsFocus) paused = false;
            else paused = true;
            if (!paused)
            {
                Global.gameTime = gameTime;
                Global.UpdateBegin();
                // Global is told of a resize once per change, not once per frame.
                if (Window.ClientBounds != lastClientBounds)
                {
                    Global.ChangedClientBounds(Window.ClientBounds);
                }
                lastClientBounds = Window.ClientBounds;

                if (Global.KeyPress(Keys.OemTilde)) Console.Toggle();
                // While the console is open, editor input is suspended, but the console itself
                // still updates.
                GameHandler.paused = Console.open;
                Console.Update();
                FormControl.Update();
                GameHandler.Update(gameTime);
                // Ctrl+F toggles full screen; ApplyChanges is needed for the switch to take
                // effect.
                if (Global.keyboard.IsKeyDown(Keys.LeftControl) || Global.keyboard.IsKeyDown(Keys.RightControl))
                {
                    if (Global.KeyPress(Keys.F))
                    {
                        graphics.IsFullScreen = !graphics.IsFullScreen;
                        graphics.ApplyChanges();
                    }
                }
                // All per-frame input handling sits between UpdateBegin and UpdateEnd.
                Global.UpdateEnd();
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            // The pixelate pass covers only GameHandler's drawing and the pause overlay; ToolBar
            // and Console draw after End and so fall outside it. Immediate sorting sends each
            // sprite while the pass is active.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None);
            pixelEffect.Begin();
            pixelEffect.CurrentTechnique.Passes[0].Begin();
            GameHandler.Draw(gameTime);
            // Half-transparent black over the whole client area marks the paused state.
            if (paused) spriteBatch.Draw(Global.dotSprite, new Rectangle(0, 0, Window.ClientBounds.Width, Window.ClientBounds.Height), new Color(Color.Black, 0.5f));
            pixelEffect.CurrentTechnique.Passes[0].End();
            pixelEffect.End();
            spriteBatch.End();
            ToolBar.Draw(gameTime);
            Console.Draw();

            base.Draw(gameTime);
        }
    }
}
