// Stand-ins for the script runtimes that UnityScript code is compiled against: Boo's RuntimeServices
// (Boo.Lang is not served here) and UnityScript's built-ins, only as src/ calls them.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // Boo's "+" on a string and any value: the joined text.
        public static string op_Addition(string lhs, object rhs) => lhs + rhs;
    }
}

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static float parseFloat(int value) => value;
    }
}
