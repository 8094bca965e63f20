/*
 * Connects the game to the Steam client through Steamworks.NET, using a single persistent
 * MonoBehaviour that other scripts reach through static members. Awake decides whether Steam is
 * used at all (the SteamHelper flag and a Linux executable-name check), initialises the API,
 * requests stats and registers the overlay callback. Update then pumps Steam callbacks every
 * frame, and OnDestroy shuts the API down. The static helpers for achievements and stats check
 * only SteamHelper.steam, so callers may invoke them even when Steam is disabled.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using Steamworks;

class SteamManager : MonoBehaviour { 
	/// <summary>
	/// The one live manager; Awake, OnEnable and OnDestroy all key their behaviour on whether this
	/// matches the current object.
	/// </summary>
	static SteamManager m_instance; 
	bool m_bInitialized = false;

	/// <summary>
	/// Kept in a field so the delegate passed to native code stays referenced while it is
	/// installed.
	/// </summary>
	SteamAPIWarningMessageHook_t m_SteamAPIWarningMessageHook;

	/// <summary>
	/// Mirrors the overlay's active state, set by the GameOverlayActivated callback.
	/// </summary>
	public static bool isOverlay;
	protected Callback<GameOverlayActivated_t> _onGameOverlayActivated;

	/// <summary>
	/// Lazily resolves the manager: it first looks for one already in the scene and only creates a
	/// new GameObject if none exists.
	/// </summary>
	static SteamManager Instance { 
		get { 
			if (m_instance == null) { 
				m_instance = FindObjectOfType<SteamManager>(); 

				if (m_instance == null) {
					m_instance = new GameObject("SteamManager").AddComponent<SteamManager>();
				} 
			} 
			return m_instance; 
		}
	}

	/// <summary>
	/// Reading this can create a manager as a side effect, through Instance.
	/// </summary>
	public static bool Initialized { 
		get { 
			return Instance.m_bInitialized; 
		} 
	} 
	
	static void SteamAPIDebugTextHook(int nSeverity, StringBuilder pchDebugText) { 
		Debug.LogWarning(pchDebugText); 
	} 

	void Awake() { 
		// A second manager, for example from reloading the scene that holds one, destroys itself
		// so only the first one keeps running.
		if (m_instance != null) { 
			Destroy(gameObject); 
			return; 
		} 
		
		m_instance = this; 
	
		DontDestroyOnLoad(gameObject);

		// Requires a SteamHelper component on the same GameObject, because its wantSteam value
		// seeds the global Steam switch.
		SteamHelper.steam = GetComponent<SteamHelper>().wantSteam;
		string fullpath = Environment.GetCommandLineArgs()[0];
		Debug.Log(fullpath); 
		// On Linux, Steam stays off unless the running executable path contains the expected
		// 64-bit binary name.
		if (Application.platform == RuntimePlatform.LinuxPlayer && !fullpath.Contains("Xanadu.x86_64")){
			SteamHelper.steam = false;
			Debug.Log ("Not running 64bit Linux. Steamworks disabled. Sorry!");
			return;
		}
		if (!SteamHelper.steam) {
			return;
		}

		// A failed pack-size test is only logged, and initialisation continues.
		if (!Packsize.Test()) {
			Debug.LogError("[Steamworks.NET] Packsize Test returned false, the wrong version of Steamworks.NET is being run in this platform.", this);
		}

		try {
			// If this returns true, the game is expected to be relaunched through Steam, so this
			// instance quits.
			if (SteamAPI.RestartAppIfNecessary(AppId_t.Invalid)) {
				Debug.LogError("No AppId, quitting");
				Application.Quit();
				return;
			}
		} catch (System.DllNotFoundException e) { // We catch this exception here, as it will be the first occurence of it.
			Debug.LogError("[Steamworks.NET] Could not load [lib]steam_api.dll/so/dylib. It's likely not in the correct location. Refer to the README for more details.\n" + e, this);

			Application.Quit();
			return;
		}

		// If this fails, m_bInitialized stays false, which makes Update, OnEnable and OnDestroy
		// skip every Steam call.
		m_bInitialized = SteamAPI.Init();
		if (!m_bInitialized) {
			Debug.LogError("[Steamworks.NET] SteamAPI_Init() failed. Refer to Valve's documentation or the comment above this line for more information.", this);

			return;
		}

		SteamUserStats.RequestCurrentStats();

		// Stored in a field so the callback registration stays alive; it only fires while Update
		// calls RunCallbacks.
		_onGameOverlayActivated = Callback<GameOverlayActivated_t>.Create(overlay);
	}
	
	void OnEnable() { 
		if (m_instance == null) {
			m_instance = this;
		}

		if (!SteamHelper.steam) {
			return;
		}

		if (!m_bInitialized) {
			return;
		}

		// Guarded so the hook is installed only once, even if the component is enabled again.
		if (m_SteamAPIWarningMessageHook == null) {
			// Set up our callback to recieve warning messages from Steam.
			// You must launch with "-debug_steamapi" in the launch args to recieve warnings.
			m_SteamAPIWarningMessageHook = new SteamAPIWarningMessageHook_t(SteamAPIDebugTextHook);
			SteamClient.SetWarningMessageHook(m_SteamAPIWarningMessageHook);
		}
	}

	void OnDestroy() {
		// A duplicate being destroyed must not clear the instance or shut down the API that the
		// live manager is using.
		if (m_instance != this) {
			return;
		}
		m_instance = null;

		if (!SteamHelper.steam) {
			return;
		}

		if (!m_bInitialized) {
			return;
		}
		
		SteamAPI.Shutdown();
	}

	void Update() { 
		if (!SteamHelper.steam) {
			return;
		}

		if (!m_bInitialized) {
			return;
		}
	
		// Run Steam client callbacks
		SteamAPI.RunCallbacks();
	
		// Debug builds only: pressing T wipes both achievements and stats.
		if (InterAction.isBug) {
			if (Input.GetKeyDown(KeyCode.T)) {
				ClearAllAchievements();
				Debug.Log("Clearing Achievements");
			}
		}
	}

	/// <summary>
	/// Sets the achievement and stores it right away, so it is uploaded without waiting for another
	/// stats call.
	/// </summary>
	public static void SetCheevo(string cheevo){
		if (!Application.isEditor) {
			Debug.Log("Set Achievement: " + cheevo);
		}
		if (!SteamHelper.steam) {
			return;
		}
		SteamUserStats.SetAchievement(cheevo);
		SteamUserStats.StoreStats();
	}

	/// <summary>
	/// Read-modify-write of an integer stat; for example, a stored value of 4 is read, becomes 5
	/// and is stored.
	/// </summary>
	public static void IncrementStat(string stat){
		if (!SteamHelper.steam) {
			return;
		}
		SteamUserStats.RequestCurrentStats();
		int result;
		SteamUserStats.GetStat(stat, out result);
		result++;
		SteamUserStats.SetStat(stat, result);
		SteamUserStats.StoreStats();
		if (InterAction.isBug) {
			SteamUserStats.GetStat(stat, out result);
			Debug.Log(stat + " : " + result);
		}
	}

	void ClearAllAchievements()
	{
		if (!SteamHelper.steam) {
			return;
		}
		// true also resets achievements, unlike ClearAllStats, which passes false and keeps them.
		SteamUserStats.ResetAllStats(true);
		SteamUserStats.StoreStats();
	}

	public static void ClearAllStats()
	{
		if (!SteamHelper.steam) {
			return;
		}
		SteamUserStats.ResetAllStats(false);
		SteamUserStats.StoreStats();
	}

	private void overlay(GameOverlayActivated_t callback)
	{
		// Steam reports the active state as a byte, where 1 means the overlay is open.
		if (callback.m_bActive == 1)
		{
			isOverlay = true;
		}
		else
		{
			isOverlay = false;
		}
	}
} 
