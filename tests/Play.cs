using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the scenes the start builds, with the start's own input commands.</summary>
static class Play
{
	/// <summary>A fresh engine with the menu loaded, on the splash screen.</summary>
	public static MainMenuManager Menu()
	{
		Engine.Reset();
		Scenes.Start();
		Session.Frame();
		return Find<MainMenuManager>();
	}

	/// <summary>From the splash through start and begin into the first level.</summary>
	public static SurvivorController Level()
	{
		MainMenuManager m = Menu();
		Session.Run("tap 5 5");
		Tap(m.startBttn);
		Tap(m.beginBttn);
		return SurvivorController.instance;
	}

	/// <summary>An infected made from the wave's prefab, as GameManager makes it, started by one frame.</summary>
	public static InfectedController Infected(float x, float y, float z)
	{
		GameObject go = (GameObject)Object.Instantiate(GameManager.instance.infectedPrefabs[0], new Vector3(x, y, z), Quaternion.identity);
		Session.Frame();
		return go.GetComponent<InfectedController>();
	}

	public static T Find<T>() where T : Component { return Object.FindObjectsOfType<T>().FirstOrDefault(); }

	public static void Tap(GUIElement e) { Session.Run("tap " + Center(e)); }
	public static void Down(GUIElement e) { Session.Run("down 0 " + Center(e)); }

	static string Center(GUIElement e)
	{
		Rect r = e.GetScreenRect();
		return (r.x + r.width / 2) + " " + (r.y + r.height / 2);
	}
}
