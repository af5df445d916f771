// A plain stand-in for the Unity engine, which can't run here: the frame loop, time, input and
// levels, driven by the engine's side (the example and the tests).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public static class Engine
{
	internal static List<Object> doomed = new List<Object>();
	internal static string level;

	public static void Frame(float deltaTime)
	{
		Time.deltaTime = deltaTime;
		Time.time += deltaTime;
		List<MonoBehaviour> fresh = Behaviours().Where(b => !b.awoken).ToList();
		foreach (MonoBehaviour behaviour in fresh)
		{
			behaviour.awoken = true;
			behaviour.Call("Awake");
		}
		foreach (MonoBehaviour behaviour in fresh)
			behaviour.Call("Start");
		foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.awoken).ToList())
			behaviour.Call("Update");
		foreach (MonoBehaviour behaviour in Behaviours().ToList())
			behaviour.Resume();
		foreach (Rigidbody body in GameObject.scene.Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null).ToList())
			body.Move(deltaTime);
		foreach (Object obj in doomed)
			if (obj is GameObject gameObject)
				Remove(gameObject);
			else
				((Component)obj).gameObject.components.Remove((Component)obj);
		doomed.Clear();
		if (level != null)
		{
			GameObject.scene.Clear();
			Application.loadedLevelName = level;
			level = null;
		}
		Input.pressed.Clear();
	}

	static IEnumerable<MonoBehaviour> Behaviours() => GameObject.scene.SelectMany(g => g.components.OfType<MonoBehaviour>());

	static void Remove(GameObject gameObject)
	{
		GameObject.scene.Remove(gameObject);
		gameObject.transform.parent = null;
		foreach (Transform child in gameObject.transform.children.ToList())
			Remove(child.gameObject);
	}

	// For the engine's side: an empty scene at time zero, as at the game's start.
	public static void Reset()
	{
		GameObject.scene.Clear();
		doomed.Clear();
		level = Application.loadedLevelName = null;
		Application.quitCalled = false;
		Time.time = 0;
		Input.held.Clear();
		Input.pressed.Clear();
		Input.axes.Clear();
	}
}

public static class Time
{
	public static float time;
	public static float deltaTime;
}

public enum KeyCode { UpArrow, DownArrow, Escape }

// The engine's side sets what is held, what is pressed this frame, and each axis.
public static class Input
{
	public static HashSet<KeyCode> held = new HashSet<KeyCode>();
	public static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
	public static Dictionary<string, float> axes = new Dictionary<string, float>();

	public static bool GetKey(KeyCode key) => held.Contains(key) || pressed.Contains(key);

	public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

	public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
}

public static class Application
{
	public static string loadedLevelName;
	public static bool quitCalled;

	// Every object in the scene is removed at the frame's end.
	public static void LoadLevel(string name) => Engine.level = name;

	public static void Quit() => quitCalled = true;
}

public static class Random
{
	static System.Random numbers = new System.Random();

	public static int Range(int min, int max) => numbers.Next(min, max);
}
