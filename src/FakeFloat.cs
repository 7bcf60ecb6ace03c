/*
 * Holds a float value together with a name, both set by the constructor and left public.
 */
using System.Reflection.Emit;

namespace Pixelz
{
    class FakeFloat
    {
        public float value;
        public string name;

        public FakeFloat(string name, float value)
        {
            this.name = name;
            this.value = value;
        }
    }
}
