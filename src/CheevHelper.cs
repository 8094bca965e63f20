using UnityEngine;

/// <summary>
/// The killing-spree achievement (on _Game). Every robot, turret or droid destroyed adds one to
/// spreeTimer; when spreeKills of them fall within spreeTime seconds of the first, the
/// achievement is set. Otherwise the count starts again.
/// </summary>
public class CheevHelper : MonoBehaviour {

	public static CheevHelper cheevHelper;

	public float spreeTimer;
	public float spreeKills = 3f;
	public float spreeTime = 10f;

	float clock;

	void Awake () {
		cheevHelper = this;
	}

	void Update () {
		if (spreeTimer <= 0) return;

		if (spreeTimer >= spreeKills) {
			SteamManager.SetCheevo("cheev_spree");
			enabled = false;
			return;
		}

		clock += Time.deltaTime;
		if (clock > spreeTime) {
			spreeTimer = 0;
			clock = 0;
		}
	}
}
