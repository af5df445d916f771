// A plain stand-in for the Unity engine, which can't run here: its maths types and the built-in
// components that the scripts in src/ use. No rendering, sound or joint physics; a Rigidbody only
// moves and falls.
using System;
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>
/// Holds Unity's maths types and built-in components as plain data, with Rigidbody.Move, called
/// from the frame loop, as the only physics.
/// </summary>
public class Collider : Component { }

public class Rigidbody : Component
{
	public bool useGravity = true;
	public Vector3 velocity;

	/// <summary>
	/// Bodies pass through colliders here and gravity is fixed, unlike Unity, which collides them
	/// and reads Physics.gravity.
	/// </summary>
	internal void Move(float deltaTime)
	{
		if (useGravity)
			velocity += new Vector3(0, -9.81f, 0) * deltaTime;
		transform.position += velocity * deltaTime;
	}
}

public class ConfigurableJoint : Component
{
	/// <summary>
	/// No constraint is enforced in this stub, unlike Unity, which keeps the connected bodies
	/// within the limit.
	/// </summary>
	public Rigidbody connectedBody;
	public SoftJointLimit linearLimit;
}

public struct SoftJointLimit
{
	public float limit;
}

public class LineRenderer : Component
{
	Vector3[] points = new Vector3[0];

	/// <summary>
	/// Read-only here, unlike Unity, where setting positionCount resizes the line.
	/// </summary>
	public int positionCount => points.Length;

	public void SetVertexCount(int count) => Array.Resize(ref points, count);

	public void SetPosition(int index, Vector3 position) => points[index] = position;

	public Vector3 GetPosition(int index) => points[index];
}

public class Material
{
	public Color color;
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
				sharedMaterial = new Material { color = sharedMaterial.color };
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

public struct Vector3
{
	public float x, y, z;

	public Vector3(float x, float y, float z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 left => new Vector3(-1, 0, 0);
	public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator *(float d, Vector3 a) => a * d;

	public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Quaternion
{
	public float x, y, z, w;

	public static Quaternion identity => new Quaternion { w = 1 };

	// v + 2w(u x v) + 2u x (u x v), for the unit quaternion (u, w).
	public static Vector3 operator *(Quaternion rotation, Vector3 point)
	{
		Vector3 u = new Vector3(rotation.x, rotation.y, rotation.z);
		Vector3 t = 2 * Cross(u, point);
		return point + rotation.w * t + Cross(u, t);
	}

	static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
}

public struct Color
{
	public float r, g, b, a;

	public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };

	public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
}

public static class Mathf
{
	public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

	public static float Clamp01(float value) => Math.Clamp(value, 0, 1);

	public static float Pow(float f, float p) => MathF.Pow(f, p);

	// The exact step of a critically damped spring that settles in about smoothTime.
	public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
	{
		float omega = 2 / Math.Max(0.0001f, smoothTime), dt = Time.deltaTime, change = current - target;
		float kick = (currentVelocity + omega * change) * dt, decay = MathF.Exp(-omega * dt);
		currentVelocity = (currentVelocity - omega * kick) * decay;
		return target + (change + kick) * decay;
	}
}
