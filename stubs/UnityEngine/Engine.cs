/*
 * Stand-in for the game engine's runtime, not the engine itself. It keeps the loaded scene, runs
 * frames in fixed steps of game time (never the wall clock), sends the engine's messages to the
 * scripts by name, finds where two colliders first overlap, and prints what a player would see or
 * hear. The host registers the scenes by index and calls Start, Frame, Click and Tap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// One frame is 1/80 s of game time, the step of the character's timer.
		public const double Step = 0.0125;
		const double Slack = 1e-4;

		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		public static int scene = -1;
		public static double time;
		public static bool quit;
		internal static bool mouseDown;
		public static readonly List<GameObject> objects = new List<GameObject>();

		class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public double due;
			public double rate = -1;
		}

		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly List<Action> later = new List<Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static int? levelToLoad;
		static string adOnShow;
		static Action adClosed;

		public static string Setting(string name, string fallback) => Environment.GetEnvironmentVariable(name) ?? fallback;
		public static int Setting(string name, int fallback) => int.TryParse(Setting(name, ""), out var v) ? v : fallback;
		public static bool Setting(string name, bool fallback) => Setting(name, fallback ? 1 : 0) != 0;

		public static void Print(string line) => Console.WriteLine(line);

		/// <summary>Starts the app afresh: game time 0, no ad on show or cached, and the scene given.</summary>
		public static void Start(int index)
		{
			time = 0;
			quit = false;
			mouseDown = false;
			adOnShow = null;
			later.Clear();
			AdMobAndroid.Reset();
			ChartboostSDK.CBExternal.Reset();
			Load(index);
		}

		/// <summary>Runs one frame: Start, Update, due invokes and coroutines, LateUpdate, contacts.</summary>
		public static void Frame()
		{
			time += Step;
			var calls = later.ToList();
			later.Clear();
			calls.ForEach(call => call());
			var live = Behaviours();
			foreach (var b in live.Where(b => b.enabled && !b.started))
			{
				b.started = true;
				Send(b, "Start", null);
			}
			foreach (var b in live.Where(b => b.enabled))
				Send(b, "Update", null);
			RunTimers();
			foreach (var b in live.Where(b => b.enabled))
				Send(b, "LateUpdate", null);
			Contacts();
			mouseDown = false;
			doomed.ForEach(Remove);
			doomed.Clear();
			if (levelToLoad is int index)
				Load(index);
		}

		public static void Tap()
		{
			mouseDown = true;
			Frame();
		}

		public static bool Click(string name)
		{
			var go = GameObject.Find(name);
			if (go != null)
				Tell(go, "OnClick", null);
			return go != null;
		}

		/// <summary>Takes a built object out of the scene, to serve as a template for Instantiate.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (var child in go.transform.children)
				Prefab(child.gameObject);
			objects.Remove(go);
			return go;
		}

		public static void ShowAd(string what, Action closed)
		{
			adOnShow = what;
			adClosed = closed;
			Print("[ad] showing " + what);
		}

		/// <summary>The user closes the ad on show; its close event comes now.</summary>
		public static void CloseAd()
		{
			if (adOnShow == null)
			{
				Print("[ad] none on show");
				return;
			}
			Print("[ad] closed " + adOnShow);
			adOnShow = null;
			adClosed();
		}

		internal static void Later(Action call) => later.Add(call);

		internal static void LoadLevel(int index) => levelToLoad = index;

		internal static void Quit()
		{
			if (!quit)
				Print("[quit]");
			quit = true;
		}

		internal static void Destroy(GameObject go) => doomed.Add(go);

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var copy = Clone(source, source.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Awake(copy);
			return original is Component ? copy.transform : copy;
		}

		static GameObject Clone(GameObject source, string name)
		{
			var go = new GameObject(name);
			go.transform.position = source.transform.position;
			foreach (var c in source.components.Where(c => !(c is Transform)))
				go.Add(c.Copy());
			foreach (var child in source.transform.children)
				Clone(child.gameObject, child.name).transform.parent = go.transform;
			return go;
		}

		internal static void AddTimer(MonoBehaviour owner, string method, float delay, float rate)
		{
			timers.Add(new Timer { owner = owner, method = method, due = time + delay, rate = rate });
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var timer = new Timer { owner = owner, routine = routine };
			timers.Add(timer);
			Advance(timer);
		}

		static void Advance(Timer timer)
		{
			bool more;
			try { more = timer.routine.MoveNext(); }
			catch (Exception e) { Print("[exception] " + e.Message); more = false; }
			if (!more)
			{
				timers.Remove(timer);
				return;
			}
			timer.due = time + (timer.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
		}

		static void RunTimers()
		{
			foreach (var timer in timers.Where(t => t.due <= time + Slack).OrderBy(t => t.due).ToList())
			{
				if (!timers.Contains(timer))
					continue;
				if (timer.routine != null)
				{
					Advance(timer);
					continue;
				}
				if (timer.rate < 0)
					timers.Remove(timer);
				else
					timer.due += timer.rate;
				Send(timer.owner, timer.method, null);
			}
		}

		static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		/// <summary>
		/// This stub sends only enter messages, when two boxes begin to overlap in x and y. Unity
		/// also sends stay and exit messages, takes z into account and needs a rigidbody on one of
		/// the pair; here z is ignored and no rigidbody is needed.
		/// </summary>
		static void Contacts()
		{
			var colliders = objects.SelectMany(o => o.components.OfType<Collider>()).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Vector3 p = a.transform.position, q = b.transform.position;
					if (Math.Abs(p.x - q.x) * 2 >= a.size.x + b.size.x || Math.Abs(p.y - q.y) * 2 >= a.size.y + b.size.y)
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					if (a.isTrigger || b.isTrigger)
					{
						Tell(a.gameObject, "OnTriggerEnter", b);
						Tell(b.gameObject, "OnTriggerEnter", a);
					}
					else
					{
						Tell(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
						Tell(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
					}
				}
			touching = now;
		}

		static void Load(int index)
		{
			levelToLoad = null;
			objects.ToList().ForEach(Remove);
			timers.Clear();
			doomed.Clear();
			touching.Clear();
			scene = index;
			Print("[scene] " + index);
			Scenes[index]();
			objects.Where(o => o.transform.parent == null).ToList().ForEach(Awake);
		}

		static void Awake(GameObject go)
		{
			Tell(go, "Awake", null);
			foreach (var child in go.transform.children)
				Awake(child.gameObject);
		}

		static void Remove(GameObject go)
		{
			if (go.destroyed)
				return;
			go.destroyed = true;
			go.transform.children.ToList().ForEach(child => Remove(child.gameObject));
			Tell(go, "OnDestroy", null);
			objects.Remove(go);
			timers.RemoveAll(t => t.owner.gameObject == go);
		}

		/// <summary>Sends a message to every script on the object, as the engine does.</summary>
		internal static void Tell(GameObject go, string message, object argument)
		{
			foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
				Send(b, message, argument);
		}

		// A message is found by name, public or private, with or without its one parameter.
		static void Send(MonoBehaviour b, string message, object argument)
		{
			var key = (b.GetType(), message);
			if (!methods.TryGetValue(key, out var method))
				methods[key] = method = b.GetType()
					.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
			if (method == null)
				return;
			try
			{
				method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Print("[exception] " + e.InnerException.Message);
			}
		}
	}
}
