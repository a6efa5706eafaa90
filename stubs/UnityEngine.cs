// Stand-in for the Unity engine: it keeps state, and draws, sounds and simulates nothing.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
	public static List<GameObject> scene = new();

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
	{
		var copy = new GameObject();
		copy.transform.position = position;
		foreach (var component in ((GameObject)original).components)
		{
			var part = (Component)component.MemberwiseClone();
			part.gameObject = copy;
			copy.components.Add(part);
		}
		scene.Add(copy);
		return copy;
	}

	/// <summary>
	/// Destroy removes the object from the scene list at once and ignores anything that is not a
	/// GameObject, unlike Unity, which destroys at the end of the frame.
	/// </summary>
	public static void Destroy(Object obj) => scene.Remove(obj as GameObject);
}

public class GameObject : Object
{
	public bool active = true;
	public Transform transform = new Transform();
	public List<Component> components = new();

	public T AddComponent<T>() where T : Component, new()
	{
		var component = new T();
		component.gameObject = this;
		components.Add(component);
		return component;
	}

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

	public T[] GetComponents<T>() => components.OfType<T>().ToArray();

	public void SendMessage(string methodName, object value = null)
	{
		foreach (var component in components.ToArray())
		{
			// Only non-public instance methods are found here, unlike Unity, which also calls
			// public ones.
			var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic);
			if (method != null)
			{
				method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}
}

public class Component : Object
{
	public GameObject gameObject { get; set; }

	public Transform transform => gameObject.transform;

	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
}

public class Transform
{
	public Vector3 position;
	public Vector3 up = new Vector3(0, 1, 0);
}

public record struct Vector3(float x, float y, float z)
{
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

	public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public record struct Vector2(float x, float y);

public struct Quaternion
{
	public static Quaternion identity;
}

public class Mathf
{
	public static float Clamp(float value, float min, float max) => System.Math.Clamp(value, min, max);
}

public class Random
{
	public static float value => (float)System.Random.Shared.NextDouble();
}

public class Rigidbody2D : Component
{
	public Vector2 velocity;

	/// <summary>
	/// The force is added straight to the velocity, and nothing moves the body or applies gravity,
	/// unlike Unity, where force is scaled by mass and time step.
	/// </summary>
	public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);

	public void AddTorque(float torque)
	{
	}

	public void Sleep()
	{
	}

	public void WakeUp()
	{
	}
}

public class Animator : Component
{
	public string state;

	public void Play(string stateName) => state = stateName;
}

public class AudioSource : Component
{
	public bool played;

	public void Play() => played = true;
}

public class SpriteRenderer : Component
{
	public Sprite sprite;
}

public class Sprite : Object
{
	public string name;
}

public class Collider2D : Component
{
	public bool enabled = true;
}

public class Collision2D
{
}

public class Resources
{
	public static Dictionary<string, Object> assets = new();

	/// <summary>
	/// A missing path throws KeyNotFoundException here, unlike Unity, which returns null.
	/// </summary>
	public static Object Load(string path) => assets[path];

	public static Object Load(string path, System.Type type) => assets[path];
}

public class Time
{
	public static float time;
}

public class Input
{
	public static bool mouseButtonDown;

	public static bool GetMouseButtonDown(int button) => mouseButtonDown;
}

public class Application
{
	public static string levelToLoad;

	public static void LoadLevel(string name) => levelToLoad = name;
}
