// Stand-in for the Lobi community SDK: opening the community is recorded.
using Stubs;

namespace Lobi
{
	internal static class LobiSdk { }
}

public interface LobiCommunityInterface
{
	void OpenOfficialCommunity();
}

public class AndroidLobiCommunityInterface : LobiCommunityInterface
{
	public void OpenOfficialCommunity() { StubCalls.Record("lobi.OpenOfficialCommunity"); }
}
