// A plain stand-in for the Unity engine, which can't run here: objects, components, messages and
// coroutines, just enough for the scripts in src/ to run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
	public string name;

	public static T Instantiate<T>(T original) where T : Object
	{
		// Clone copies only this object's own components. Unity's Instantiate copies the whole
		// hierarchy, but here children are not copied and the copy has no parent.
		GameObject copy = Owner(original).Clone();
		return original is GameObject ? (T)(Object)copy : (T)(Object)copy.GetComponent(original.GetType());
	}

	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
	{
		T copy = Instantiate(original);
		Owner(copy).transform.position = position;
		Owner(copy).transform.rotation = rotation;
		return copy;
	}

	static GameObject Owner(Object obj) => obj as GameObject ?? ((Component)obj).gameObject;

	// Takes effect at the frame's end.
	public static void Destroy(Object obj)
	{
		if (obj != null)
			Engine.doomed.Add(obj);
	}
}

public class GameObject : Object
{
	public static List<GameObject> scene = new List<GameObject>();
	public string tag = "Untagged";
	public Transform transform;
	internal List<Component> components = new List<Component>();

	public GameObject(string name) : this(name, true) { }

	GameObject(string name, bool inScene)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		if (inScene)
			scene.Add(this);
	}

	// For the engine's side: an object kept out of the scene, to be instantiated.
	public static GameObject Prefab(string name) => new GameObject(name, false);

	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

	public Component AddComponent(string className) => AddComponent(Type.GetType("UnityEngine." + className));

	public Component AddComponent(Type type)
	{
		Component component = (Component)Activator.CreateInstance(type);
		component.gameObject = this;
		components.Add(component);
		return component;
	}

	public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

	public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

	// A method that returns IEnumerator is started as a coroutine.
	public void SendMessage(string methodName, object value = null)
	{
		foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
			behaviour.Call(methodName, value);
	}

	public void BroadcastMessage(string methodName)
	{
		SendMessage(methodName);
		foreach (Transform child in transform.children.ToList())
			child.gameObject.BroadcastMessage(methodName);
	}

	public static GameObject Find(string name) => scene.Find(g => g.name == name);

	public static GameObject FindWithTag(string tag) => scene.Find(g => g.tag == tag);

	internal GameObject Clone()
	{
		GameObject copy = new GameObject(name + "(Clone)") { tag = tag };
		copy.components = components.ConvertAll(c => c.Copy(copy));
		copy.transform = (Transform)copy.components[0];
		return copy;
	}
}

public class Component : Object
{
	public GameObject gameObject;

	public Transform transform => gameObject.transform;
	public string tag { get => gameObject.tag; set => gameObject.tag = value; }
	public Animation animation => GetComponent(typeof(Animation)) as Animation;
	public Rigidbody rigidbody => GetComponent(typeof(Rigidbody)) as Rigidbody;
	public Renderer renderer => GetComponent(typeof(Renderer)) as Renderer;
	public AudioSource audio => GetComponent(typeof(AudioSource)) as AudioSource;

	public Component GetComponent(Type type) => gameObject.GetComponent(type);

	public Component GetComponent(string type) => gameObject.components.Find(c => c.GetType().Name == type);

	internal virtual Component Copy(GameObject owner)
	{
		Component copy = (Component)MemberwiseClone();
		copy.gameObject = owner;
		return copy;
	}
}

public class MonoBehaviour : Component
{
	internal bool awoken;
	internal List<IEnumerator> routines = new List<IEnumerator>();

	// Runs to the first yield at once.
	public void StartCoroutine(IEnumerator routine)
	{
		if (routine.MoveNext())
			routines.Add(routine);
	}

	internal void Call(string methodName, object value = null)
	{
		// GetMethod by name finds public methods only, so a private message method never runs
		// here, whereas Unity calls private ones too. A missing method is skipped silently.
		var method = GetType().GetMethod(methodName);
		if (method == null)
			return;
		object result = method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		if (result is IEnumerator routine)
			StartCoroutine(routine);
	}

	internal void Resume()
	{
		foreach (IEnumerator routine in routines.ToList())
			if (!(routine.Current is WaitForSeconds wait && Time.time < wait.end) && !routine.MoveNext())
				routines.Remove(routine);
	}

	internal override Component Copy(GameObject owner)
	{
		MonoBehaviour copy = (MonoBehaviour)base.Copy(owner);
		copy.awoken = false;
		copy.routines = new List<IEnumerator>();
		return copy;
	}
}

public class WaitForSeconds
{
	internal float end;

	public WaitForSeconds(float seconds)
	{
		end = Time.time + seconds;
	}
}

public class Transform : Component
{
	Transform up;
	/// <summary>
	/// A plain field, so children do not move with their parent, unlike Unity.
	/// </summary>
	public Vector3 position;
	public Quaternion rotation = Quaternion.identity;
	public List<Transform> children = new List<Transform>();

	public Transform parent
	{
		get => up;
		set
		{
			up?.children.Remove(this);
			up = value;
			value?.children.Add(this);
		}
	}

	// Steps by '/' through children by name; a leading '/' starts at the scene's roots.
	public Transform Find(string path)
	{
		IEnumerable<Transform> here = path.StartsWith("/") ? GameObject.scene.Select(g => g.transform).Where(t => t.up == null) : children;
		Transform found = null;
		foreach (string step in path.TrimStart('/').Split('/'))
		{
			found = here.FirstOrDefault(t => t.gameObject.name == step);
			if (found == null)
				return null;
			here = found.children;
		}
		return found;
	}

	public void Translate(Vector3 translation) => position += rotation * translation;

	/// <summary>
	/// Unlike Unity, this applies neither scale nor parent.
	/// </summary>
	public Vector3 TransformPoint(Vector3 position) => this.position + rotation * position;

	internal override Component Copy(GameObject owner)
	{
		Transform copy = (Transform)base.Copy(owner);
		copy.up = null;
		copy.children = new List<Transform>();
		return copy;
	}
}
