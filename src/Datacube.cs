using UnityEngine;

/// <summary>
/// A data cube's display: its view is shown while the component is enabled, that is while the
/// player looks at the cube after using it (InterAction's DataCube handler), and hidden again
/// when InterAction disables it.
/// </summary>
public class Datacube : MonoBehaviour {

	public GameObject view;

	void OnEnable () {
		view.SetActive(true);
	}

	void OnDisable () {
		view.SetActive(false);
	}
}
