/*
 * Base class for undoable edits on a colour grid. It holds the start position and tracks whether
 * the action is currently applied, and the subclasses call its methods before changing pixels.
 */
using System;
using System.Drawing;

namespace Pixelz
{
    class Action
    {
        protected bool performed;
        protected bool undone;

        public bool Performed
        {
            get { return performed; }
        }
        public bool Undone
        {
            get { return undone; }
        }

        public int posX, posY;

        public Action(int x, int y)
        {
            posX = x;
            posY = y;
            performed = false;
            undone = false;
        }

        public virtual void PerformAction(WorkingImage image, Color[,] pixels)
        {
            performed = true;
        }
        public virtual void UndoAction(WorkingImage image, Color[,] pixels)
        {
            // undone stays true even if PerformAction runs again.
            performed = false;
            undone = true;
        }
    }
}
