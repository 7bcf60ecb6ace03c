// A plain stand-in for the XNA 3.1 namespaces that the program imports but uses nothing from:
// sound, gamer services and media are left out, and each namespace holds one placeholder type.
namespace Microsoft.Xna.Framework.Audio
{
    internal class Placeholder { }
}

namespace Microsoft.Xna.Framework.GamerServices
{
    internal class Placeholder { }
}

namespace Microsoft.Xna.Framework.Media
{
    internal class Placeholder { }
}
