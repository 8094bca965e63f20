using UnityEngine;

/// <summary>
/// Tells the disablers when a terminal camera view opens (OnCamEnable: show what is near an
/// enabled terminal camera) and when it closes (OnCloseNear). The terminal's buttons raise them.
/// </summary>
public class CamMessager : MonoBehaviour {

	public static CamMessager main;

	public delegate void CamMsg();
	public event CamMsg OnCamEnable;
	public event CamMsg OnCloseNear;

	void Awake () {
		main = this;
	}

	public void CamEnable () {
		if (OnCamEnable != null) {
			OnCamEnable();
		}
	}

	public void CloseNear () {
		if (OnCloseNear != null) {
			OnCloseNear();
		}
	}
}
