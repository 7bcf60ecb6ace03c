/*
 * Lists six categories: error, warning, message, variable, success and input.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Pixelz
{
    enum CInType { Error, Warning, Message, Variable, Success, Input }
}
