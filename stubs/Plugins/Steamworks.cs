// Stand-in for Steamworks.NET (the Steam sign-in service), written for this project. Steam is not here:
// SteamAPI.Init answers false, and achievements set are printed as "[achievement] id".
using System.Collections.Generic;
using System.Text;
using StandIn;

namespace Steamworks {

/// <summary>
/// Init and RestartAppIfNecessary give false and other bool calls true; stats sit in a dictionary,
/// achievement names go to World.Log, and callbacks never fire, unlike Steam's, which RunCallbacks
/// dispatches.
/// </summary>
public struct AppId_t { public uint m_AppId; public static readonly AppId_t Invalid = new AppId_t { m_AppId = 0 }; }
public struct GameOverlayActivated_t { public byte m_bActive; }
public delegate void SteamAPIWarningMessageHook_t(int nSeverity, StringBuilder pchDebugText);

public static class Packsize { public static bool Test() => true; }

public static class SteamAPI {
	public static bool RestartAppIfNecessary(AppId_t appId) => false;
	public static bool Init() => false;
	public static void Shutdown() { }
	public static void RunCallbacks() { }
}

public static class SteamClient { public static void SetWarningMessageHook(SteamAPIWarningMessageHook_t hook) { } }

public static class SteamUserStats {
	static readonly Dictionary<string, int> stats = new Dictionary<string, int>();
	public static bool RequestCurrentStats() => true;
	public static bool SetAchievement(string name) { World.Log("achievement", name); return true; }
	public static bool StoreStats() => true;
	public static bool GetStat(string name, out int data) => stats.TryGetValue(name, out data) || true;
	public static bool SetStat(string name, int data) { stats[name] = data; return true; }
	public static bool ResetAllStats(bool achievementsToo) { stats.Clear(); return true; }
}

public class Callback<T> {
	public delegate void DispatchDelegate(T param);
	DispatchDelegate func;
	public static Callback<T> Create(DispatchDelegate func) => new Callback<T> { func = func };
}
}
