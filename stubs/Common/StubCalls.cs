// Shared by the stand-ins in stubs/: every call that a stand-in of an outside service receives is
// recorded here, so a run or a test can see what reached it.
using System.Collections.Generic;

namespace Stubs
{
	public static class StubCalls
	{
		static readonly List<string> calls = new List<string>();

		public static IReadOnlyList<string> All { get { return calls; } }

		public static void Record(string call) { calls.Add(call); }

		public static void Clear() { calls.Clear(); }
	}
}
