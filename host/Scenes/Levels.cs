// The race levels. Being written.
namespace Host
{
    public static class Levels
    {
        public static void Build(string level) { Kit.Go("Level"); }
    }
}
