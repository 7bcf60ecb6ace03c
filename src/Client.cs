/*
 * Connects an OpenTK game window to the editor and to a Gwen UI canvas. The constructor enables
 * texturing and alpha blending and registers the window, keyboard and mouse handlers. The Load
 * handler then builds the Gwen renderer, skin, canvas and input bridge, followed by the Editor.
 * Each input event goes to Gwen first and reaches the editor only when Gwen does not report it as
 * handled. Each update frame runs the editor and then My.UpdateAfter. Each render frame clears the
 * screen, draws the editor, and renders the canvas on top before swapping buffers.
 */
using System;
using OpenTK.Graphics.OpenGL;

namespace Pixelz
{
    class Client
    {
        OpenTK.GameWindow window;

        public Editor editor;

        public Gwen.Input.OpenTK input;
        public Gwen.Renderer.OpenTK renderer;
        public Gwen.Skin.SkinBase skin;
        public Gwen.Control.Canvas canvas;

        public Client (OpenTK.GameWindow window)
        {
            this.window = window;

            window.VSync = OpenTK.VSyncMode.On;

            //My
            My.Initialize(window);

            //GL
            GL.Enable(EnableCap.Texture2D);
            GL.Enable(EnableCap.Blend);
            // Standard alpha blending: result = source * sourceAlpha + destination * (1 -
            // sourceAlpha), so transparent texels let what is already drawn show through.
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            //Event Registration
            window.Load += new EventHandler<EventArgs>(window_Load);
            // Several handlers use input, canvas or editor, which are assigned only in
            // window_Load, so they depend on Load having run first.
            window.UpdateFrame += new EventHandler<OpenTK.FrameEventArgs>(window_UpdateFrame);
            window.RenderFrame += new EventHandler<OpenTK.FrameEventArgs>(window_RenderFrame);
            window.Resize += new EventHandler<EventArgs>(window_Resize);
            window.Disposed += new EventHandler<EventArgs>(window_Disposed);
            window.Keyboard.KeyDown += new EventHandler<OpenTK.Input.KeyboardKeyEventArgs>(Keyboard_KeyDown);
            window.Keyboard.KeyUp += new EventHandler<OpenTK.Input.KeyboardKeyEventArgs>(Keyboard_KeyUp);
            window.Mouse.ButtonDown += new EventHandler<OpenTK.Input.MouseButtonEventArgs>(Mouse_ButtonDown);
            window.Mouse.ButtonUp += new EventHandler<OpenTK.Input.MouseButtonEventArgs>(Mouse_ButtonUp);
            window.Mouse.Move += new EventHandler<OpenTK.Input.MouseMoveEventArgs>(Mouse_Move);
            window.Mouse.WheelChanged += new EventHandler<OpenTK.Input.MouseWheelEventArgs>(Mouse_WheelChanged);
        }

        void window_Disposed(object sender, EventArgs e)
        {
            // Disposes in reverse order of creation, because the canvas was built from the skin
            // and the skin from the renderer.
            canvas.Dispose();
            skin.Dispose();
            renderer.Dispose();
        }

        void Keyboard_KeyDown(object sender, OpenTK.Input.KeyboardKeyEventArgs e)
        {
            // A true result is treated as the key being handled by Gwen; only otherwise does the
            // editor see it.
            if (!input.ProcessKeyDown(e))
            {
                // Auto-repeat events are dropped, so the editor gets one KeyDown for each physical
                // press.
                if (!e.IsRepeat)
                {
                    editor.KeyDown(e);
                }
            }
        }

        void Keyboard_KeyUp(object sender, OpenTK.Input.KeyboardKeyEventArgs e)
        {
            if (!input.ProcessKeyUp(e))
            {
                if (!e.IsRepeat)
                {
                    editor.KeyUp(e);
                }
            }
        }

        void Mouse_ButtonDown(object sender, OpenTK.Input.MouseButtonEventArgs e)
        {
            // Mouse buttons, movement and the wheel all go through the same Gwen check before the
            // editor gets them.
            if (!input.ProcessMouseMessage(e))
            {
                editor.MouseDown(e);
            }
        }

        void Mouse_ButtonUp(object sender, OpenTK.Input.MouseButtonEventArgs e)
        {
            if (!input.ProcessMouseMessage(e))
            {
                editor.MouseUp(e);
            }
        }

        void Mouse_Move(object sender, OpenTK.Input.MouseMoveEventArgs e)
        {
            if (!input.ProcessMouseMessage(e))
            {
                editor.MouseMove(e);
            }
        }

        void Mouse_WheelChanged(object sender, OpenTK.Input.MouseWheelEventArgs e)
        {
            if (!input.ProcessMouseMessage(e))
            {
                editor.MouseWheel(e);
            }
        }

        void window_Load(object sender, EventArgs e)
        {
            renderer = new Gwen.Renderer.OpenTK(true);
            skin = new Gwen.Skin.TexturedSkin(renderer, "Content/Menu/DefaultSkin.png");
            canvas = new Gwen.Control.Canvas(skin);
            canvas.MouseInputEnabled = false;

            input = new Gwen.Input.OpenTK(window);
            input.Initialize(canvas);
            // The canvas is sized to the whole window, and window_Resize keeps that size in sync.
            canvas.SetSize(window.Width, window.Height);
            // No background is drawn, so the editor's output drawn earlier in the frame stays
            // visible under the UI.
            canvas.ShouldDrawBackground = false;

            // The editor is created last, once the Gwen objects and the window's Load stage are in
            // place.
            editor = new Editor(window);
        }

        void window_UpdateFrame(object sender, OpenTK.FrameEventArgs e)
        {
            editor.Update();
            My.UpdateAfter();
        }

        void window_RenderFrame(object sender, OpenTK.FrameEventArgs e)
        {
            //Clear Screen
            GL.ClearColor(System.Drawing.Color.LightGray);
            // Only the colour buffer is cleared; no depth buffer is used here.
            GL.Clear(ClearBufferMask.ColorBufferBit);

            //Draw
            editor.Draw();

            // Resets both matrices and sets an orthographic projection in window pixels with the
            // origin at the top left and y growing downward (top = 0, bottom = Height). This
            // ensures Gwen renders in screen space whatever state the editor left.
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            GL.Ortho(0, window.Width, window.Height, 0, -1, 1);
            canvas.RenderCanvas();

            // Pending GL commands are flushed before the back buffer is presented.
            GL.Flush();
            window.SwapBuffers();
        }

        void window_Resize(object sender, EventArgs e)
        {
            // The viewport follows the client size, while the canvas is set from the window's
            // Width and Height.
            GL.Viewport(0, 0, window.ClientSize.Width, window.ClientSize.Height);
            canvas.SetSize(window.Width, window.Height);
        }

    }
}
