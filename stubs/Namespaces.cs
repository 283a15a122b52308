// Stand-in for the namespaces of Google Play Games, DOTween and the P31 object pool, which the
// scripts only name in using lines. A namespace with no type is not visible from another assembly,
// so each holds one internal placeholder.

namespace GooglePlayGames
{
    internal static class Placeholder
    {
    }
}

namespace DG.Tweening
{
    internal static class Placeholder
    {
    }
}

namespace P31.ObjectPool
{
    internal static class Placeholder
    {
    }
}
