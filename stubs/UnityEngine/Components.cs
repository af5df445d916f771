// A plain stand-in for the Unity engine, which can't run here: the built-in components that the
// scripts in src/ use. No rendering, sound or joint physics; a Rigidbody only moves and falls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component { }

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public Vector3 velocity;

		internal void Move(float deltaTime)
		{
			if (useGravity)
				velocity += new Vector3(0, -9.81f, 0) * deltaTime;
			transform.position += velocity * deltaTime;
		}
	}

	public class ConfigurableJoint : Component
	{
		public Rigidbody connectedBody;
	}

	public struct SoftJointLimit
	{
		public float limit;
	}

	public class LineRenderer : Component
	{
		Vector3[] points = new Vector3[0];

		public int positionCount => points.Length;

		public void SetVertexCount(int count) => Array.Resize(ref points, count);

		public void SetPosition(int index, Vector3 position) => points[index] = position;

		public Vector3 GetPosition(int index) => points[index];
	}

	public class Material
	{
		public Color color;

		public Material() { }

		public Material(Material source)
		{
			color = source.color;
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial = new Material();
		bool ownMaterial;

		// The first use gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!ownMaterial)
					sharedMaterial = new Material(sharedMaterial);
				ownMaterial = true;
				return sharedMaterial;
			}
		}
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Component
	{
		string playing;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : states[name] = new AnimationState();

		public void CrossFade(string animation) => playing = animation;

		public bool IsPlaying(string name) => playing == name;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play() => isPlaying = true;
	}

	public class AudioClip : Object { }
}
