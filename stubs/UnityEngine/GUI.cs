// Stand-in for Unity's GUI: GUIElement (GUITexture, GUIText) with HitTest, the immediate-mode
// GUI that OnGUI calls (DrawTexture, Window, Button), and Texture. What OnGUI draws is kept in
// Engine.drawn for the host to print.
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class GUIElement : Behaviour
	{
		/// <summary>Pixels added to the transform's viewport position.</summary>
		public Rect pixelInset;

		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
	}

	public class GUIText : GUIElement
	{
		public string text = "";
	}

	public class GUIStyle { }

	public class GUIContent
	{
		public string text;

		public GUIContent(string text, string tooltip) { this.text = text; }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		static Vector2 offset;

		/// <summary>The window ids drawn in this frame: the engine keeps one window an id.</summary>
		internal static readonly System.Collections.Generic.HashSet<int> windows = new System.Collections.Generic.HashSet<int>();

		public static Color color { get; set; }

		public static void DrawTexture(Rect position, Texture image)
		{
			Engine.drawn.Add("draw " + image.name + " " + position);
		}

		/// <summary>Runs the window's function with its controls placed relative to the window, once a frame for each id.</summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			if (!windows.Add(id)) return clientRect;
			Vector2 outer = offset;
			offset = outer + new Vector2(clientRect.x, clientRect.y);
			func(id);
			offset = outer;
			return clientRect;
		}

		/// <summary>True when a touch began this frame inside the button; GUI y counts from the top.</summary>
		public static bool Button(Rect position, GUIContent content, GUIStyle style)
		{
			Rect r = new Rect(position.x + offset.x, Screen.height - position.y - offset.y - position.height, position.width, position.height);
			Engine.drawn.Add("button \"" + content.text + "\" " + r);
			return Input.touches.Any(t => t.phase == TouchPhase.Began && r.Contains(t.position));
		}
	}
}
