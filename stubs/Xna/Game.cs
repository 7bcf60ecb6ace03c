// A plain stand-in for XNA 3.1's Game, GameWindow, GraphicsDeviceManager and GameTime, built on
// one Windows Forms window: Run shows it and calls Update and Draw on a timer about 60 times a
// second, then shows the back buffer. Left out: fixed/variable time step settings, elapsed times,
// game components and services, and real full-screen modes (full screen is a borderless maximised
// window).
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex { One }

    public class GameTime
    {
        public TimeSpan TotalGameTime { get; private set; }

        internal GameTime(TimeSpan totalGameTime) { TotalGameTime = totalGameTime; }
    }

    public class GameWindow
    {
        internal readonly Form form;

        internal GameWindow(Form form) { this.form = form; }

        /// <summary>The client area's size; its position is left at 0,0.</summary>
        public Rectangle ClientBounds { get { return new Rectangle(0, 0, form.ClientSize.Width, form.ClientSize.Height); } }

        public bool AllowUserResizing
        {
            get { return form.FormBorderStyle == FormBorderStyle.Sizable; }
            set { form.FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle; }
        }
    }

    public class GraphicsDeviceManager
    {
        readonly Game game;

        public bool IsFullScreen { get; set; }

        public GraphicsDeviceManager(Game game) { this.game = game; }

        public void ApplyChanges()
        {
            Form form = game.Window.form;
            form.FormBorderStyle = IsFullScreen ? FormBorderStyle.None : FormBorderStyle.Sizable;
            form.WindowState = IsFullScreen ? FormWindowState.Maximized : FormWindowState.Normal;
        }
    }

    public class Game : IDisposable
    {
        readonly Form form = new Form();
        readonly Stopwatch clock = new Stopwatch();

        public GameWindow Window { get; private set; }
        public GraphicsDevice GraphicsDevice { get; private set; }
        public ContentManager Content { get; private set; }
        public bool IsMouseVisible { get; set; }

        /// <summary>True while the game's form holds focus.</summary>
        public bool IsActive { get { return form.ContainsFocus; } }

        public Game()
        {
            form.Text = GetType().Assembly.GetName().Name;
            form.ClientSize = new System.Drawing.Size(800, 600);
            form.StartPosition = FormStartPosition.Manual;
            Window = new GameWindow(form);
            GraphicsDevice = new GraphicsDevice(800, 600);
            Content = new ContentManager();
            form.Resize += delegate { GraphicsDevice.Resize(form.ClientSize.Width, form.ClientSize.Height); };
            // A click gives the window focus, as a window manager would.
            form.MouseDown += delegate { form.Focus(); };
            Keyboard.Attach(form);
            Mouse.Attach(form);
        }

        public void Run()
        {
            Initialize();
            Timer timer = new Timer { Interval = 16 };
            timer.Tick += delegate { Tick(); };
            form.FormClosed += delegate { timer.Stop(); UnloadContent(); };
            form.Shown += delegate { form.Activate(); form.Focus(); clock.Start(); timer.Start(); };
            Application.Run(form);
        }

        void Tick()
        {
            GameTime gameTime = new GameTime(clock.Elapsed);
            Update(gameTime);
            Draw(gameTime);
            using (System.Drawing.Graphics screen = form.CreateGraphics())
            {
                screen.DrawImageUnscaled(GraphicsDevice.BackBuffer, 0, 0);
            }
        }

        public void Exit()
        {
            form.Close();
        }

        /// <summary>As in XNA, the base method loads the content.</summary>
        protected virtual void Initialize() { LoadContent(); }
        protected virtual void LoadContent() { }
        protected virtual void UnloadContent() { }
        protected virtual void Update(GameTime gameTime) { }
        protected virtual void Draw(GameTime gameTime) { }

        public void Dispose()
        {
            form.Dispose();
        }
    }
}
