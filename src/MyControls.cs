/*
 * Two Gwen controls for a colour palette. One is a scroll container that accepts drag-and-drop
 * packages drawn by colour buttons. The other is a colour swatch that can be dragged and keeps a
 * toggled state shown by its outline; it turns itself on and raises its own left or right click
 * event when a mouse button goes down on it.
 */
using Gwen.Control;
using Gwen.ControlInternal;
using Gwen;
using Gwen.DragDrop;
using System.Drawing;

namespace Pixelz
{
    class MyColorHolder : ScrollControl
    {
        
        public MyColorHolder(ControlBase parent) : base(parent)
        {
            
        }
        

        /// <summary>
        /// Packages from colour buttons are accepted; any other package is left to the base
        /// control.
        /// </summary>
        public override bool DragAndDrop_CanAcceptPackage(Package p)
        {
            if (p.DrawControl is MyColorButton)
            {
                return true;
            }
            return base.DragAndDrop_CanAcceptPackage(p);
        }

        /// <summary>
        /// A colour-button drop is reported as handled by returning true, and the holder does
        /// nothing else with it; other drops go to the base control.
        /// </summary>
        public override bool DragAndDrop_HandleDrop(Package p, int x, int y)
        {
            if (p.DrawControl is MyColorButton)
            {
                return true;
            }
            return base.DragAndDrop_HandleDrop(p, x, y);
        }
    }

    class MyColorButton : ColorDisplay
    {
        private bool toggled;

        public bool IsToggled { get { return toggled; } }

        public event GwenEventHandler ClickedLeft;
        public event GwenEventHandler ClickedRight;

        public MyColorButton(ControlBase parent) : base(parent)
        {
            toggled = false;
            this.BoundsOutlineColor = System.Drawing.Color.Black;
        }
        /// <summary>
        /// Flips the state; Toggle(bool) sets it and switches the outline between white for on and
        /// black for off.
        /// </summary>
        public void Toggle()
        {
            Toggle(!toggled);
        }
        public void Toggle(bool on)
        {
            toggled = on;
            this.BoundsOutlineColor = toggled ? System.Drawing.Color.White : System.Drawing.Color.Black;
        }
        public override bool DragAndDrop_Draggable()
        {
            return true;
        }
        /// <summary>
        /// The package names this button as its drawn control, which is what MyColorHolder checks
        /// for, and carries the swatch's Color as user data, held from the top-left corner.
        /// </summary>
        public override Package DragAndDrop_GetPackage(int x, int y)
        {
            Package p = new Package();
            p.Name = "Color Button";
            p.IsDraggable = true;
            p.DrawControl = this;
            p.HoldOffset = new System.Drawing.Point(0,0);
            p.UserData = this.Color;
            return p;
        }
        public override bool DragAndDrop_ShouldStartDrag()
        {
            return true;
        }
        protected override void OnMouseClickedLeft(int x, int y, bool down)
        {
            base.OnMouseClickedLeft(x, y, down);
            // Only the button-down half of a click acts: the swatch turns itself on and raises its
            // event, while the release does nothing beyond the base handling. Turning other
            // swatches off is left to the subscriber.
            if (down)
            {
                Toggle(true);
                if (ClickedLeft != null)
                {
                    ClickedLeft.Invoke(this);
                }
            }
        }
        protected override void OnMouseClickedRight(int x, int y, bool down)
        {
            base.OnMouseClickedRight(x, y, down);
            if (down)
            {
                Toggle(true);
                if (ClickedRight != null)
                {
                    ClickedRight.Invoke(this);
                }
            }
        }
    }
}
