// Stand-in for two outside libraries that src/ names only in `using` lines (no type of theirs is
// used); a namespace exists in C# only when it holds a type.
namespace com.nucleus.fake
{
    public static class NamespaceMarker { }
}

namespace Assets.Script.Bravetec.GameData
{
    public static class NamespaceMarker { }
}
