// The start: plays the game in the console, as the Unity player would on a touch screen. Each line
// of input runs as frames of 1/60 s; the screen is printed after each line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Session
{
	static List<Touch> held = new List<Touch>();

	/// <summary>Runs one line: tap X Y, down F X Y, move F X Y, up F, key NAME, wait SECONDS.</summary>
	public static void Run(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		Func<int, float> at = i => float.Parse(w[i], System.Globalization.CultureInfo.InvariantCulture);
		switch (w[0])
		{
			case "tap":
				int finger = Enumerable.Range(0, 10).First(f => held.All(t => t.fingerId != f));
				Touch(finger, TouchPhase.Began, at(1), at(2));
				Frame();
				Frame();
				Touch(finger, TouchPhase.Ended, at(1), at(2));
				break;
			case "down": Touch((int)at(1), TouchPhase.Began, at(2), at(3)); break;
			case "move": Touch((int)at(1), TouchPhase.Moved, at(2), at(3)); break;
			case "up": Touch((int)at(1), TouchPhase.Ended, float.NaN, float.NaN); break;
			case "key": Engine.keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
			case "wait":
				for (int n = (int)Math.Round(at(1) * 60); n > 1 && !Engine.quit; n--) Frame();
				break;
			default: throw new ArgumentException("unknown command: " + line);
		}
		if (!Engine.quit) Frame();
	}

	static void Touch(int finger, TouchPhase phase, float x, float y)
	{
		Touch old = held.FirstOrDefault(t => t.fingerId == finger);
		held.RemoveAll(t => t.fingerId == finger);
		Vector2 position = float.IsNaN(x) ? old.position : new Vector2(x, y);
		held.Add(new Touch { fingerId = finger, phase = phase, position = position, deltaPosition = phase == TouchPhase.Moved ? position - old.position : new Vector2(0, 0) });
	}

	/// <summary>One frame with the held touches; after it, began and moved touches are stationary and ended ones gone.</summary>
	public static void Frame()
	{
		Engine.touches = held.ToArray();
		Engine.Frame(1 / 60f);
		Engine.keys.Clear();
		held = held.Where(t => t.phase != TouchPhase.Ended).Select(t => new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Stationary }).ToList();
	}

	/// <summary>The level, the visible GUI elements, what OnGUI drew in the last frame, what the camera sees
	/// (the enabled cameras; the objects made while playing or tagged Infected), the sounds since the last print.</summary>
	public static string Screen()
	{
		List<string> lines = new List<string> { "== " + Application.loadedLevelName };
		foreach (GUIElement e in UnityEngine.Object.FindObjectsOfType<GUIElement>())
		{
			GUIText text = e as GUIText;
			Texture art = text == null ? ((GUITexture)e).texture : null;
			lines.Add("  " + e.name + " " + e.GetScreenRect() + (text != null ? " \"" + text.text + "\"" : art.name != e.name ? " " + art.name : ""));
		}
		lines.AddRange(Engine.drawn.Select(d => "  " + d));
		Func<float, string> n = v => (Math.Round(v, 1) + 0.0).ToString("0.0", CultureInfo.InvariantCulture);
		Func<Vector3, string> at = v => "(" + n(v.x) + ", " + n(v.y) + ", " + n(v.z) + ")";
		foreach (Camera c in UnityEngine.Object.FindObjectsOfType<Camera>())
			lines.Add("  camera " + at(c.transform.position) + " facing " + at(c.transform.forward) + " fov " + c.fieldOfView.ToString("0.#", CultureInfo.InvariantCulture));
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && (t.name.EndsWith("(Clone)") || t.tag == "Infected")))
			lines.Add("  seen " + t.name + " " + at(t.position));
		if (Engine.sounds.Count > 0) lines.Add("  sounds: " + string.Join(", ", Engine.sounds));
		Engine.sounds.Clear();
		return string.Join(Environment.NewLine, lines);
	}
}

public static class Program
{
	public static void Main()
	{
		PlayerPrefs.KeepIn(System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
		Scenes.Start();
		Session.Frame();
		Console.WriteLine(Session.Screen());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Session.Run(line);
			Console.WriteLine(Session.Screen());
		}
		if (Engine.quit) Console.WriteLine("The game quit.");
	}
}
