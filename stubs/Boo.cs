// Stand-in for the script language's runtime (Boo.Lang): its string join.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) => lhs + rhs;
    }
}
