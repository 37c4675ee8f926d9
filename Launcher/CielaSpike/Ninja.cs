/*
 * Holds two marker objects, each created once in the static constructor and told apart only by
 * reference.
 */
namespace CielaSpike
{
    public static class Ninja
    {
        public static readonly object JumpToUnity;
        public static readonly object JumpBack;

        static Ninja()
        {
            JumpToUnity = new object();
            JumpBack = new object();
        }
    }
}
