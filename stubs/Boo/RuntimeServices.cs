// Stand-in for Boo.Lang's RuntimeServices (string addition in decompiled UnityScript) and the UnityScript.Lang namespace that decompiled files import.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string text, object value) { return text + value; }
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins { }
}
