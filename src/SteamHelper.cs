/*
 * Holds a static steam flag and a per-instance wantSteam setting, and has no behaviour.
 */
using UnityEngine;

public class SteamHelper : MonoBehaviour
{
	public static bool steam;
	public bool wantSteam;

}
