// Stand-in for the Unity engine (UnityEngine), which can't be had here. It holds only the members
// that the game's scripts, the example and the tests call, and Engine, the host's part: the scene,
// the frame loop and the back key. Physics, rendering and sound are not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }

		// False once destroyed, as in Unity.
		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		public static Object Instantiate(Object original)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
			clone.components.Clear();
			// Only the object's own components are copied, member by member, so the clone gets no
			// children and its Transform keeps the original's parent. Unity clones the whole
			// hierarchy and leaves the new object without a parent.
			foreach (Component component in source.components)
			{
				Component copy = component.Copy();
				copy.gameObject = clone;
				if (copy is MonoBehaviour behaviour) behaviour.started = false;
				clone.components.Add(copy);
			}
			return original is GameObject ? clone : clone.GetComponent(original.GetType());
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			(clone as GameObject ?? ((Component)clone).gameObject).transform.position = position;
			return clone;
		}

		public static void Destroy(Object obj)
		{
			// Destruction takes effect at once, and a Component passed in is ignored. Unity
			// removes the object at the end of the frame and can destroy a single component.
			GameObject gameObject = obj as GameObject;
			if (!gameObject) return;
			foreach (GameObject child in Engine.scene.Where(o => o.transform.parent == gameObject.transform).ToList()) Destroy(child);
			Engine.scene.Remove(gameObject);
			gameObject.destroyed = true;
			foreach (Component component in gameObject.components) component.destroyed = true;
		}

		public static Object[] FindObjectsOfType(Type type) =>
			Engine.scene.SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public Camera camera => GetComponent<Camera>();
		public Renderer renderer => GetComponent<Renderer>();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		// Calls the method on every MonoBehaviour of the object, private ones included.
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				received |= behaviour.Receive(methodName, value);
			if (!received) Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		// A name, or a "parent/child" path.
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			return Engine.scene.FirstOrDefault(o => o.IsAt(path, path.Length - 1));
		}

		bool IsAt(string[] path, int i) =>
			name == path[i] && (i == 0 || (transform.parent != null && transform.parent.gameObject.IsAt(path, i - 1)));

		/// <summary>
		/// A tag that no object carries gives an empty array, unlike Unity, which throws for a tag
		/// that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(o => o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Camera camera => GetComponent<Camera>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) => Engine.Schedule(this, methodName, time, 0);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Schedule(this, methodName, time, repeatRate);
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
		public void StartCoroutine_Auto(IEnumerator routine) => Engine.Resume(this, routine);
		public static void print(object message) => Console.WriteLine(message);

		// Runs the method of that name if this behaviour has one; one returning IEnumerator is
		// started as a coroutine.
		internal bool Receive(string methodName, object value)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return false;
			object result = method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			if (result is IEnumerator routine) StartCoroutine(routine);
			return true;
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		// Parents move their children; rotation and scale are left out.
		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion();
	}

	public class Camera : Behaviour
	{
		public float orthographicSize;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Collider : Component { }

	public class AudioClip : Object { }

	// No speaker: the source keeps whether its music plays and the clips it was given to play once.
	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public readonly List<AudioClip> playedOneShots = new List<AudioClip>();

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => playedOneShots.Add(clip);
	}

	// Nothing is drawn: the animation keeps the clip it plays.
	public class Animation : Behaviour
	{
		string playing;

		public void Play(string animation) => playing = animation;
		/// <summary>
		/// Stays true for the last clip played until another clip is played, unlike Unity, where a
		/// clip stops playing when it ends.
		/// </summary>
		public bool IsPlaying(string name) => playing == name;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// The values live only in memory, unlike Unity, where PlayerPrefs are saved and kept
		/// across runs.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T otherwise) => values.TryGetValue(key, out object value) && value is T found ? found : otherwise;

		public static void SetInt(string key, int value) => values[key] = value;
		public static int GetInt(string key) => Get(key, 0);
		public static void SetFloat(string key, float value) => values[key] = value;
		public static float GetFloat(string key) => Get(key, 0f);
		public static void SetString(string key, string value) => values[key] = value;
		public static string GetString(string key) => Get(key, "");
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// The upper bound is left out.
		public static int Range(int min, int max) => random.Next(min, max);
	}

	// No physics engine: collisions are the host's touches.
	public static class Physics
	{
		/// <summary>
		/// Does nothing, unlike Unity, which stops collisions between the two layers.
		/// </summary>
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { }
	}

	public enum RuntimePlatform { IPhonePlayer, Android }

	public static class Application
	{
		// Set by the host.
		public static RuntimePlatform platform { get; set; }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static KeyCode? released;

		public static bool GetKeyUp(KeyCode key) => released == key;
	}

	/// <summary>
	/// Load gives a blank object named after the last part of the path when the file exists, unlike
	/// Unity, which loads the asset's contents.
	/// </summary>
	public static class Resources
	{
		// The game's Resources folder is copied beside the program.
		public static Object Load(string path) =>
			File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab")) ? Engine.Prefab(Path.GetFileName(path)) : null;
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly 1/64 s, unlike Unity, where deltaTime changes from frame to
		/// frame.
		/// </summary>
		public static float deltaTime => 1f / 64;
		public static float time => Engine.frame * deltaTime;
	}

	// The host's part, the stand-in's one addition to Unity's surface.
	public static class Engine
	{
		class Pending
		{
			public MonoBehaviour owner;
			public double due;
			public int frame;
			public string methodName;
			public float repeatRate;
			public IEnumerator routine;
		}

		internal static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Pending> pending = new List<Pending>();
		internal static int frame;

		// A new level: no objects, no time, no PlayerPrefs.
		public static void Reset()
		{
			scene.Clear();
			pending.Clear();
			PlayerPrefs.values.Clear();
			frame = 0;
		}

		// A prefab: an object outside the scene, that only Instantiate brings in.
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			scene.Remove(prefab);
			return prefab;
		}

		public static IEnumerable<KeyValuePair<string, object>> Prefs => PlayerPrefs.values;

		public static void Run(float seconds)
		{
			for (int frames = (int)Math.Round(seconds / Time.deltaTime); frames > 0; frames--) Frame();
		}

		// The key is up for one frame.
		public static void ReleaseKey(KeyCode key)
		{
			Input.released = key;
			Frame();
			Input.released = null;
		}

		static void Frame()
		{
			List<MonoBehaviour> behaviours = scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && b.enabled && !b.destroyed))
			{
				behaviour.started = true;
				behaviour.Receive("Start", null);
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && b.enabled && !b.destroyed))
				behaviour.Receive("Update", null);
			foreach (Pending next in pending.Where(p => p.frame < frame && p.due <= Time.time).ToList())
			{
				if (next.routine != null || next.repeatRate <= 0 || next.owner.destroyed) pending.Remove(next);
				if (next.owner.destroyed) continue;
				if (next.routine != null) Resume(next.owner, next.routine);
				else { next.due += next.repeatRate; next.owner.Receive(next.methodName, null); }
			}
			frame++;
		}

		internal static void Schedule(MonoBehaviour owner, string methodName, float time, float repeatRate) =>
			pending.Add(new Pending { owner = owner, due = Time.time + time, frame = frame, methodName = methodName, repeatRate = repeatRate });

		// Runs the coroutine to its next yield, then waits a frame or the WaitForSeconds.
		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				pending.Add(new Pending { owner = owner, due = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame = frame, routine = routine });
		}
	}
}
