// Stand-in for Stan's Assets' UnionAssets.FLE namespace (not its code): the game's IAP.cs imports it and
// uses nothing from it, so it only has to exist.
namespace UnionAssets.FLE
{
    internal static class NamespaceMarker { }
}
