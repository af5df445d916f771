using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	public GameTests()
	{
		Engine.Reset();
	}

	static T Make<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

	static Collider Tagged(string tag)
	{
		Collider collider = Make<Collider>(tag);
		collider.tag = tag;
		return collider;
	}

	static Transform Prefab(string name) => GameObject.Prefab(name).transform;

	static void Frames(int count, float deltaTime = 0.25f)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame(deltaTime);
	}

	static int Clones(string name) => GameObject.scene.Count(g => g.name == name + "(Clone)");

	[Fact]
	public void EscapeLoadsTheMenu()
	{
		Make<EscapeGame>("Escape");
		Input.held.Add(KeyCode.Escape);
		Engine.Frame(0.25f);
		Assert.Equal("OldBoyStart", Application.loadedLevelName);
	}
}
