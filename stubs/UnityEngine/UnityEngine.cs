// A stand-in for the Unity engine, so that the game's scripts build and run without it: only the members
// that the scripts call, and what a host needs to drive it (objects and their components, boxes, input,
// scenes, frames). It draws nothing; its only physics is OnCollisionEnter when two boxes begin to overlap.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
	}

	public struct Quaternion
	{
		N.Quaternion q;
		N.Quaternion Turn => q == default ? N.Quaternion.Identity : q; // the default value turns nothing, like Quaternion.identity
		const float Radians = MathF.PI / 180;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * Radians, x * Radians, z * Radians) };
		public static Quaternion LookRotation(Vector3 forward)
		{
			float length = MathF.Sqrt(forward.x * forward.x + forward.y * forward.y + forward.z * forward.z);
			return Euler(-MathF.Asin(forward.y / length) / Radians, MathF.Atan2(forward.x, forward.z) / Radians, 0);
		}
		public static Vector3 operator *(Quaternion rotation, Vector3 v)
		{
			var t = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), rotation.Turn);
			return new Vector3(t.X, t.Y, t.Z);
		}
	}

	public enum Space { World, Self }

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation;
		public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
			position = position + (relativeTo == Space.Self ? rotation * translation : translation);
	}

	public class Object
	{
		// Copies the prefab and its components, field values kept, into the scene; they start on the next frame.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.tag) { size = original.size };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var component in original.components)
				copy.components.Add(component.CopyFor(copy));
			return copy;
		}

		// The object is gone at the end of the frame.
		public static void Destroy(GameObject obj) => obj.destroyed = true;
	}

	public class GameObject : Object
	{
		public string tag;
		public Transform transform = new Transform();
		public Vector3 size; // the box that meets other boxes; none while size.x is 0
		internal bool destroyed;
		internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

		// A prefab is made with inScene false.
		public GameObject(string tag = "Untagged", bool inScene = true)
		{
			this.tag = tag;
			if (inScene)
				Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : MonoBehaviour => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// In this stub any tag that no object has gives null, whereas Unity throws for a tag not
		/// defined in its tag settings.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();
	}

	public class MonoBehaviour : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal bool started;
		List<(string method, double time, float rate)> invokes = new List<(string, double, float)>();

		public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add((methodName, Engine.time + time, repeatRate));
		public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);

		internal MonoBehaviour CopyFor(GameObject obj)
		{
			var copy = (MonoBehaviour)MemberwiseClone();
			copy.gameObject = obj;
			copy.started = false;
			copy.invokes = new List<(string, double, float)>();
			return copy;
		}

		// Calls a message method by name, as Unity does; the scripts' own are private.
		internal void Send(string message, params object[] args) =>
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

		internal void RunDueInvokes()
		{
			foreach (var due in invokes.Where(i => i.time <= Engine.time).ToList())
			{
				if (gameObject.destroyed || !invokes.Remove(due))
					continue; // cancelled by an earlier call
				invokes.Add((due.method, due.time + due.rate, due.rate));
				Send(due.method);
			}
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at a sixtieth of a second in this stub, whereas Unity gives the time the last
		/// frame really took.
		/// </summary>
		public static float deltaTime => 1f / 60;
	}

	// The host sets the held buttons and the axis values.
	public static class Input
	{
		public static HashSet<string> buttons = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		/// <summary>
		/// In this stub a button or axis the host never set reads as not held or 0, whereas Unity
		/// throws for a name not set up in its input settings.
		/// </summary>
		public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
	}

	public static class Application
	{
		public static void LoadLevel(string name) => Engine.nextScene = name;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	// The host's side: scenes are registered by name and built by their builders; Frame runs one frame.
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static double time;
		internal static string nextScene;
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

		public static string Scene { get; private set; }
		public static int Frames { get; private set; }
		public static IReadOnlyList<GameObject> Objects => objects;

		public static void Register(string name, Action build) => builders[name] = build;

		public static void Load(string name)
		{
			objects.Clear();
			touching.Clear();
			nextScene = null;
			Scene = name;
			builders[name]();
		}

		public static void Frame()
		{
			Frames++;
			time += Time.deltaTime;
			var live = objects.ToList();
			Each(live, b => { if (!b.started) { b.started = true; b.Send("Start"); } });
			Each(live, b => b.Send("Update"));
			Each(live, b => b.RunDueInvokes());
			Collide();
			objects.RemoveAll(o => o.destroyed);
			if (nextScene != null)
				Load(nextScene);
		}

		static void Each(List<GameObject> live, Action<MonoBehaviour> act)
		{
			foreach (var obj in live)
				foreach (var behaviour in obj.components)
					if (!obj.destroyed)
						act(behaviour);
		}

		static void Collide()
		{
			var boxes = objects.Where(o => !o.destroyed && o.size.x > 0).ToList();
			var now = new HashSet<(GameObject, GameObject)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					GameObject a = boxes[i], b = boxes[j];
					if (!Overlap(a, b) || !now.Add((a, b)) || touching.Contains((a, b)))
						continue;
					Meet(a, b);
					Meet(b, a);
				}
			touching = now;
		}

		static bool Overlap(GameObject a, GameObject b)
		{
			Vector3 d = a.transform.position - b.transform.position, reach = (a.size + b.size) * 0.5f;
			return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
		}

		static void Meet(GameObject obj, GameObject other)
		{
			foreach (var behaviour in obj.components)
				if (!obj.destroyed)
					behaviour.Send("OnCollisionEnter", new Collision { gameObject = other });
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Scrollbar : MonoBehaviour
	{
		/// <summary>
		/// A plain field in this stub with no clamping, unlike Unity, whose Scrollbar.size keeps
		/// its value within 0 to 1.
		/// </summary>
		public float size;
	}
}
