/*
 * Lists four navigator states: closed, open file, save file, get path.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Pixelz
{
    public enum NavigatorType { Closed, OpenFile, SaveFile, GetPath }
}
