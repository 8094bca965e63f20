// Stand-ins for small third-party helpers, written for this project: iTween.PutOnPath (places an object along a
// Catmull-Rom path through the points), ProMouse (moves the cursor), LayerMaskHelper (layer masks) and the
// bloom demo's SENBDLGlobal with its main cube, whose glow colour cycles through the hues.
using UnityEngine;

public static class iTween {
	public static void PutOnPath(GameObject target, Vector3[] path, float percent) { target.transform.position = PointOnPath(path, percent); }
	public static void PutOnPath(Transform target, Vector3[] path, float percent) { target.position = PointOnPath(path, percent); }
	static Vector3 PointOnPath(Vector3[] path, float percent) {
		if (path.Length == 1) return path[0];
		int n = path.Length - 1;
		float u = Mathf.Clamp01(percent) * n;
		int i = Mathf.Min(Mathf.FloorToInt(u), n - 1);
		u -= i;
		Vector3 a = i > 0 ? path[i - 1] : path[0] * 2 - path[1], b = path[i], c = path[i + 1], d = i + 2 <= n ? path[i + 2] : path[n] * 2 - path[n - 1];
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}
}

public class ProMouse {
	public static readonly ProMouse Instance = new ProMouse();
	public void SetCursorPosition(int x, int y) { StandIn.HostInput.Mouse(x, y); }
}

public static class LayerMaskHelper {
	public static int EverythingBut(params int[] layers) => ~OnlyIncluding(layers);
	public static int OnlyIncluding(params int[] layers) { int m = 0; foreach (int l in layers) m |= 1 << l; return m; }
}

public static class SENBDLGlobal {
	public static SENBDLMainCube mainCube;
}

public class SENBDLMainCube : MonoBehaviour {
	public Color glowColor = Color.red;
	public float hueSpeed = 0.1f;
	void Awake() { SENBDLGlobal.mainCube = this; }
	void Update() {
		float h = Time.time * hueSpeed % 1f * 6f, x = 1f - Mathf.Abs(h % 2f - 1f);
		glowColor = h < 1 ? new Color(1, x, 0) : h < 2 ? new Color(x, 1, 0) : h < 3 ? new Color(0, 1, x) : h < 4 ? new Color(0, x, 1) : h < 5 ? new Color(x, 0, 1) : new Color(1, 0, x);
	}
}
