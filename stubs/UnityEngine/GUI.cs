// Stand-in for the Unity engine (not Unity's code): the text "screen". GUIText, GUITexture and TextMesh keep
// their state; OnGUI's calls draw into the frame's list; a button or grid cell answers the host's click.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using StandIn;

namespace UnityEngine {

public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
public enum TextAlignment { Left, Center, Right }
public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

public class Font : Object {
	public Material material;
	public Font() { }
	public Font(string name) { this.name = name; }
}

public class GUIElement : Behaviour {
	public virtual Rect GetScreenRect() => new Rect();
	public bool HitTest(Vector3 screenPosition) => GetScreenRect().Contains(screenPosition);
	public bool HitTest(Vector3 screenPosition, Camera camera) => HitTest(screenPosition);
}

public class GUIText : GUIElement {
	public string text = "";
	public Font font;
	public int fontSize;
	public FontStyle fontStyle;
	public float lineSpacing = 1, tabSize = 4;
	public TextAnchor anchor;
	public TextAlignment alignment;
	public Vector2 pixelOffset;
	public bool richText = true;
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
	public float characterSize = 1, offsetZ, lineSpacing = 1, tabSize = 4;
	public int fontSize;
	public Font font;
	public FontStyle fontStyle;
	public TextAnchor anchor;
	public TextAlignment alignment;
	public bool richText = true;
}

public class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }
public class GUIStyle {
	public static GUIStyle none => new GUIStyle();
	public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
	public Font font;
	public int fontSize;
	public FontStyle fontStyle;
	public TextAnchor alignment;
	public bool wordWrap, richText;
	public string name = "";
	public GUIStyle() { }
	public GUIStyle(GUIStyle other) { normal = other.normal; font = other.font; fontSize = other.fontSize; alignment = other.alignment; wordWrap = other.wordWrap; }
	public static implicit operator GUIStyle(string name) => new GUIStyle { name = name };
}
public class GUISkin : Object {
	public Font font;
	public GUIStyle label = new GUIStyle(), box = new GUIStyle(), button = new GUIStyle(), window = new GUIStyle(), textField = new GUIStyle();
	public GUIStyle[] customStyles = new GUIStyle[0];
}
public class GUIContent {
	public string text = "", tooltip = "";
	public Texture image;
	public GUIContent() { }
	public GUIContent(string text) { this.text = text; }
	public GUIContent(Texture image) { this.image = image; }
	public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
	public override string ToString() => text != "" ? text : image ? image.name : "";
}

public static class GUI {
	public static Color color { get; set; } = Color.white;
	public static Color backgroundColor { get; set; } = Color.white;
	public static Color contentColor { get; set; } = Color.white;
	public static int depth { get; set; }
	public static bool enabled { get; set; } = true;
	public static bool changed { get; set; }
	public static GUISkin skin { get; set; } = new GUISkin();
	public delegate void WindowFunction(int id);
	static List<string> drawing = new List<string>();
	public static IReadOnlyList<string> LastFrame { get; private set; } = new List<string>();
	static Vector2? click;
	// The host's click, in GUI space (origin top left).
	internal static void Click(Vector3 mouse) { click = new Vector2(mouse.x, Screen.height - mouse.y); }
	internal static void BeginFrame() { drawing = new List<string>(); }
	internal static void EndFrame() { LastFrame = drawing; click = null; color = Color.white; depth = 0; }
	internal static void ResetState() { drawing = new List<string>(); LastFrame = drawing; click = null; color = Color.white; depth = 0; enabled = true; }
	static string R(Rect r) => string.Format(CultureInfo.InvariantCulture, "({0:F0},{1:F0} {2:F0}x{3:F0})", r.x, r.y, r.width, r.height);
	static string C() => color == Color.white ? "" : " " + color;
	static void Draw(string what, Rect r, string content) { drawing.Add(what + " " + R(r) + " " + content + C()); }
	static bool Clicked(Rect r) { if (enabled && click.HasValue && r.Contains(click.Value)) { click = null; changed = true; return true; } return false; }

	public static void Label(Rect r, string text) { Draw("Label", r, text); }
	public static void Label(Rect r, string text, GUIStyle style) { Draw("Label", r, text); }
	public static void Label(Rect r, Texture image) { Draw("Label", r, image ? image.name : ""); }
	public static void Label(Rect r, GUIContent content) { Draw("Label", r, content.ToString()); }
	public static void Label(Rect r, GUIContent content, GUIStyle style) { Draw("Label", r, content.ToString()); }
	public static void Box(Rect r, string text) { Draw("Box", r, text); }
	public static void Box(Rect r, string text, GUIStyle style) { Draw("Box", r, text); }
	public static void Box(Rect r, Texture image) { Draw("Box", r, image ? image.name : ""); }
	public static void Box(Rect r, GUIContent content) { Draw("Box", r, content.ToString()); }
	public static bool Button(Rect r, string text) { Draw("Button", r, text); return Clicked(r); }
	public static bool Button(Rect r, string text, GUIStyle style) { Draw("Button", r, text); return Clicked(r); }
	public static bool Button(Rect r, Texture image) { Draw("Button", r, image ? image.name : ""); return Clicked(r); }
	public static bool Button(Rect r, Texture image, GUIStyle style) { Draw("Button", r, image ? image.name : ""); return Clicked(r); }
	public static bool Button(Rect r, GUIContent content) { Draw("Button", r, content.ToString()); return Clicked(r); }
	public static bool Button(Rect r, GUIContent content, GUIStyle style) { Draw("Button", r, content.ToString()); return Clicked(r); }
	public static void DrawTexture(Rect r, Texture image) { Draw("DrawTexture", r, image ? image.name : "null"); }
	public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { DrawTexture(r, image); }
	public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend) { DrawTexture(r, image); }
	public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend, float aspect) { DrawTexture(r, image); }
	public static string TextField(Rect r, string text) { Draw("TextField", r, text); return text; }
	public static string TextField(Rect r, string text, int maxLength) { Draw("TextField", r, text); return text; }
	public static string TextField(Rect r, string text, GUIStyle style) { Draw("TextField", r, text); return text; }
	public static Rect Window(int id, Rect r, WindowFunction func, string title) { Draw("Window", r, title); func(id); return r; }
	public static Rect Window(int id, Rect r, WindowFunction func, GUIContent title) { Draw("Window", r, title.ToString()); func(id); return r; }
	public static void DragWindow() { }
	public static void DragWindow(Rect r) { }
	static int Grid(Rect r, int selected, string[] names, int xCount) {
		int n = names.Length, cols = Mathf.Max(1, xCount), rows = Mathf.Max(1, (n + cols - 1) / cols);
		float w = r.width / cols, h = r.height / rows;
		for (int i = 0; i < n; i++) {
			var cell = new Rect(r.x + (i % cols) * w, r.y + (i / cols) * h, w, h);
			drawing.Add("Grid " + R(cell) + " " + names[i] + (i == selected ? " [selected]" : "") + C());
			if (Clicked(cell)) selected = i;
		}
		return selected;
	}
	public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount) => Grid(r, selected, texts, xCount);
	public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount, GUIStyle style) => Grid(r, selected, texts, xCount);
	public static int SelectionGrid(Rect r, int selected, Texture[] images, int xCount) => Grid(r, selected, images.Select(t => t ? t.name : "null").ToArray(), xCount);
	public static int SelectionGrid(Rect r, int selected, Texture[] images, int xCount, GUIStyle style) => Grid(r, selected, images.Select(t => t ? t.name : "null").ToArray(), xCount);
	public static int SelectionGrid(Rect r, int selected, GUIContent[] content, int xCount, GUIStyle style) => Grid(r, selected, content.Select(c => c.ToString()).ToArray(), xCount);
	static string focused = "";
	public static void FocusControl(string name) { focused = name; }
	public static void SetNextControlName(string name) { }
	public static string GetNameOfFocusedControl() => focused;
}

public static class GUIUtility {
	public static int hotControl { get; set; }
	public static int keyboardControl { get; set; }
}
}
