// Stand-in for the Unity engine, part 3 of 3: the frame loop, levels, messages, coroutines, triggers
// and the immediate-mode GUI (recorded), with input and screen set by the host one frame at a time;
// Time, Input, Screen, GUI, PlayerPrefs, Application, Handheld, Debug. Not Unity; a plain replacement
// that the scripts run on. Engine is the host's side of it and has no Unity counterpart.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The loaded scene's objects, children included, in the order they came.</summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<(string name, Action build)> levels = new List<(string, Action)>();
		public static int level;
		internal static int? pending;
		public static bool quit;

		// Input for the next frames, set by the host.
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly List<Vector2> touches = new List<Vector2>();
		/// <summary>A click for the GUI of the next frame, in screen pixels from the top left.</summary>
		public static Vector2? click;

		/// <summary>What the last frame's GUI drew: "texture NAME" or "button STYLE", with its rect on the screen.</summary>
		public static readonly List<(string what, Rect rect)> drawn = new List<(string, Rect)>();
		public static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();

		internal static double now;
		static int frame;
		class Timer { public MonoBehaviour owner; public IEnumerator routine; public Action act; public double at; public int frame; }
		static readonly List<Timer> timers = new List<Timer>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void AddLevel(string name, Action build) => levels.Add((name, build));

		/// <summary>Takes an object and its children out of the scene, as a prefab asset.</summary>
		public static void Asset(GameObject g)
		{
			foreach (var o in Tree(g)) objects.Remove(o);
		}

		/// <summary>The scene's objects go (statics stay) and the level's builder makes the new ones.</summary>
		public static void Load(int index)
		{
			pending = null;
			foreach (var o in objects) Destroyed(o);
			objects.Clear();
			timers.Clear();
			touching.Clear();
			level = index;
			Console.WriteLine("level loaded: " + levels[index].name);
			levels[index].build();
		}

		/// <summary>One frame of 1/30 s times Time.timeScale.</summary>
		public static void Frame()
		{
			frame++;
			now += Time.deltaTime;
			foreach (var b in Scripts()) if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			foreach (var b in Scripts()) if (b.enabled && !b.started) { b.started = true; Send(b, "Start"); }
			Triggers();
			Call("Update");
			foreach (var t in timers.ToList())
				if (timers.Contains(t) && frame >= t.frame && now >= t.at - 1e-6)
				{
					timers.Remove(t);
					if (t.act != null) t.act(); else Step(t.owner, t.routine);
				}
			foreach (var a in Live().OfType<Animation>().ToList()) if (a.enabled) a.Advance();
			Call("LateUpdate");
			drawn.Clear();
			Call("OnGUI");
			click = null;
			keysBefore = new HashSet<KeyCode>(keys);
			if (pending is int next) Load(next);
		}

		static IEnumerable<Component> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components);
		static List<MonoBehaviour> Scripts() => Live().OfType<MonoBehaviour>().ToList();

		static void Call(string message)
		{
			foreach (var b in Scripts())
				if (b && b.enabled && b.gameObject.activeInHierarchy) Send(b, message);
		}

		/// <summary>Calls a script's method by name, public or not, if it has one. As in Unity, an
		/// exception is printed and the frame goes on.</summary>
		internal static void Send(MonoBehaviour b, string message, params object[] args)
		{
			var m = b.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			try { m?.Invoke(b, args); }
			catch (TargetInvocationException e) { Console.WriteLine("exception " + e.InnerException); }
		}

		/// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled time.</summary>
		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				timers.Add(new Timer { owner = owner, routine = routine, at = now + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame = frame + 1 });
		}

		/// <summary>An invoke or delayed destroy: due this frame at the earliest.</summary>
		internal static void After(MonoBehaviour owner, float delay, Action act) =>
			timers.Add(new Timer { owner = owner, act = act, at = now + delay, frame = frame });

		internal static void StopInactive() =>
			timers.RemoveAll(t => t.owner is not null && !(t.owner && t.owner.gameObject.activeInHierarchy));

		static IEnumerable<GameObject> Tree(GameObject g) => g.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(g);

		static void Destroyed(GameObject g)
		{
			g.destroyed = true;
			g.activeSelf = false;
			foreach (var c in g.components) c.destroyed = true;
		}

		internal static void Remove(Object obj)
		{
			if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			var g = (GameObject)obj;
			g.transform._parent?.children.Remove(g.transform);
			foreach (var o in Tree(g).ToList())
			{
				Destroyed(o);
				objects.Remove(o);
			}
			StopInactive();
		}

		/// <summary>An enabled trigger that overlaps another enabled collider sends OnTriggerStay to the
		/// scripts of both objects each frame, and OnTriggerExit once they part.</summary>
		static void Triggers()
		{
			var cs = Live().OfType<Collider>().Where(c => c.enabled).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
					if ((cs[i].isTrigger || cs[j].isTrigger) && Vector3.Distance(cs[i].worldCenter, cs[j].worldCenter) < cs[i].radiusOfSphere + cs[j].radiusOfSphere)
						now.Add((cs[i], cs[j]));
			foreach (var (a, b) in now) Tell(a, b, "OnTriggerStay");
			foreach (var (a, b) in touching) if (!now.Contains((a, b))) Tell(a, b, "OnTriggerExit");
			touching = now;
		}

		static void Tell(Collider a, Collider b, string message)
		{
			foreach (var s in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(s, message, b);
			foreach (var s in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(s, message, a);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime => timeScale / 30;
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum KeyCode { Escape = 27, A = 97, D = 100, S = 115, W = 119 }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => GetKey(key) && !Engine.keysBefore.Contains(key);
		public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out var v) ? v : 0;
		public static int touchCount => Engine.touches.Count;
		public static Touch GetTouch(int index) => new Touch { position = Engine.touches[index] };
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
	}

	/// <summary>Records what is drawn, its rect mapped through GUI.matrix to screen pixels.</summary>
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);

		static Rect Map(Rect r)
		{
			var a = matrix.MultiplyPoint(new Vector3(r.x, r.y, 0));
			var b = matrix.MultiplyPoint(new Vector3(r.x + r.width, r.y + r.height, 0));
			return new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
		}

		public static void DrawTexture(Rect position, Texture image) => Engine.drawn.Add(("texture " + image?.name, Map(position)));

		/// <summary>True when the frame's click lies inside the button.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			var r = Map(position);
			Engine.drawn.Add(("button " + style?.name, r));
			return Engine.click is Vector2 c && r.Contains(c);
		}
	}

	public static class PlayerPrefs
	{
		public static void SetInt(string key, int value) => Engine.prefs[key] = value;
		public static int GetInt(string key) => Engine.prefs.TryGetValue(key, out var v) ? v : 0;
	}

	public static class Application
	{
		public static int loadedLevel => Engine.level;
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) => Engine.pending = index;
		public static void LoadLevel(string name) => Engine.pending = Engine.levels.FindIndex(l => l.name == name);
		public static void OpenURL(string url) => Console.WriteLine("open " + url);

		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.quit = true;
		}
	}

	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

	public static class Handheld
	{
		static AndroidActivityIndicatorStyle style;
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle s) => style = s;
		public static void StartActivityIndicator() => Console.WriteLine("activity indicator " + style);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine("log " + message);
	}
}
