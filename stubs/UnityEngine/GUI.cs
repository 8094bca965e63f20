// Stand-in for the Unity engine (not Unity's code): the text "screen". GUIText, GUITexture and TextMesh keep
// their state; OnGUI's calls draw into the frame's list; a grid cell answers the host's click.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using StandIn;

namespace UnityEngine {

public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

public class Font : Object {
	public Font(string name) { this.name = name; }
}

public class GUIElement : Behaviour {
	public virtual Rect GetScreenRect() => new Rect();
	public bool HitTest(Vector3 screenPosition) => GetScreenRect().Contains(screenPosition);
}

public class GUIText : GUIElement {
	public string text = "";
	public Font font;
	public int fontSize;
	public float lineSpacing = 1;
	public TextAnchor anchor;
	public Vector2 pixelOffset;
	Material mat;
	public Material material { get => mat ?? (mat = new Material((Shader)null) { name = "Font Material" }); set => mat = value; }
	public Color color { get => material.color; set => material.color = value; }
	// Approximate extents of the text: half a font size a character, a font size a line.
	public override Rect GetScreenRect() {
		float size = fontSize > 0 ? fontSize : 16;
		string[] lines = (text ?? "").Split('\n');
		float w = lines.Max(l => l.Length) * size * 0.5f, h = lines.Length * size * lineSpacing;
		Vector3 p = transform.position;
		float x = p.x * Screen.width + pixelOffset.x, y = p.y * Screen.height + pixelOffset.y;
		int col = (int)anchor % 3, row = (int)anchor / 3;
		x -= col * w / 2; y -= (2 - row) * h / 2;
		return new Rect(x, y, w, h);
	}
}

public class GUITexture : GUIElement {
	public Texture texture;
	public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	public Rect pixelInset;
	public override Rect GetScreenRect() {
		Vector3 p = transform.position, s = transform.localScale;
		float w = s.x * Screen.width, h = s.y * Screen.height;
		return new Rect(p.x * Screen.width - w / 2 + pixelInset.x, p.y * Screen.height - h / 2 + pixelInset.y, w + pixelInset.width, h + pixelInset.height);
	}
}

public class TextMesh : Component {
	public string text = "";
	public Color color = Color.white;
	public float characterSize = 1, offsetZ, lineSpacing = 1;
	public TextAnchor anchor;
}

public class GUIStyle { public static GUIStyle none => new GUIStyle(); }
public class GUISkin : Object { }
public class GUIContent { }

public static class GUI {
	public static Color color { get; set; } = Color.white;
	public static int depth { get; set; }
	static List<string> drawing = new List<string>();
	public static IReadOnlyList<string> LastFrame { get; private set; } = new List<string>();
	static Vector2? click;
	// The host's click, in GUI space (origin top left).
	internal static void Click(Vector3 mouse) { click = new Vector2(mouse.x, Screen.height - mouse.y); }
	internal static void BeginFrame() { drawing = new List<string>(); }
	internal static void EndFrame() { LastFrame = drawing; click = null; color = Color.white; depth = 0; }
	internal static void ResetState() { drawing = new List<string>(); LastFrame = drawing; click = null; color = Color.white; depth = 0; }
	static string R(Rect r) => string.Format(CultureInfo.InvariantCulture, "({0:F0},{1:F0} {2:F0}x{3:F0})", r.x, r.y, r.width, r.height);
	static string C() => color == Color.white ? "" : " " + color;

	public static void DrawTexture(Rect r, Texture image) { drawing.Add("DrawTexture " + R(r) + " " + (image ? image.name : "null") + C()); }
	// A grid of cells: the host's click in a cell selects it.
	public static int SelectionGrid(Rect r, int selected, Texture[] images, int xCount, GUIStyle style) {
		int n = images.Length, cols = Mathf.Max(1, xCount), rows = Mathf.Max(1, (n + cols - 1) / cols);
		float w = r.width / cols, h = r.height / rows;
		for (int i = 0; i < n; i++) {
			var cell = new Rect(r.x + (i % cols) * w, r.y + (i / cols) * h, w, h);
			drawing.Add("Grid " + R(cell) + " " + (images[i] ? images[i].name : "null") + (i == selected ? " [selected]" : "") + C());
			if (click.HasValue && cell.Contains(click.Value)) { click = null; selected = i; }
		}
		return selected;
	}
	/// <summary>
	/// Does nothing in this stub, unlike Unity, which gives keyboard focus to the control of that
	/// name.
	/// </summary>
	public static void FocusControl(string name) { }
}
}
