// Stand-in for the Unity engine's object model (namespace UnityEngine), not Unity's code: objects,
// components, the lifecycle, messages, Invoke and Destroy, only as far as the game's scripts call
// them. Host runs the frame loop in Unity's place, for example/ and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Alive(Object o) => !(o is null) && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) => Host.destroyQueue.Add(obj);
		// One scene only: nothing is unloaded.
		public static void DontDestroyOnLoad(Object target) { }
		public static T FindObjectOfType<T>() where T : Object => Host.Active().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		public static GameObject Instantiate(GameObject original, Transform parent) => Host.Clone(original, parent);
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		/// <summary>
		/// Any string is taken as a tag here, unlike Unity, which throws when a script sets a tag
		/// not defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; internal set; } = true;
		public GameObject gameObject => this;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
				Propagate(!was);
		}

		// Awake, OnEnable or OnDisable down the part of the hierarchy whose state changed.
		internal void Propagate(bool active)
		{
			if (!activeSelf)
				return;
			foreach (Component c in components.ToArray())
				c.Live(active);
			foreach (Transform child in transform)
				child.gameObject.Propagate(active);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(r.type.IsInstanceOfType))
					AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy)
				c.Live(true);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		/// <summary>
		/// An unknown tag gives an empty array here, while Unity throws for a tag that is not
		/// defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Active().Where(g => g.tag == tag).ToArray();

		// By name, public or private, to every script here, enabled or not; nothing when none has it.
		public void SendMessage(string methodName, object value = null)
		{
			// When no script has the method nothing happens here; Unity's SendMessage by default
			// logs an error for a message with no receiver.
			foreach (MonoBehaviour m in GetComponents<MonoBehaviour>())
				m.Call(methodName, value);
		}

		public void SendMessageUpwards(string methodName, object value = null)
		{
			for (Transform t = transform; t != null; t = t.parent)
				t.gameObject.SendMessage(methodName, value);
		}

		public void BroadcastMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy)
				return;
			SendMessage(methodName, value);
			foreach (Transform child in transform)
				child.gameObject.BroadcastMessage(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
		public void SendMessageUpwards(string methodName, object value = null) => gameObject.SendMessageUpwards(methodName, value);
		public void BroadcastMessage(string methodName, object value = null) => gameObject.BroadcastMessage(methodName, value);

		internal virtual void Live(bool active) { }

		internal virtual Component Copy(GameObject owner)
		{
			// MemberwiseClone copies every field, private and unserialized ones too, and a List
			// field ends up shared with the original. Unity's Instantiate copies only serialized
			// fields and gives the copy its own lists.
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public sealed class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform mParent;
		// World position; moving a parent leaves its children where they are.
		public Vector3 position;

		public Transform parent
		{
			get => mParent;
			set
			{
				bool was = gameObject.activeInHierarchy;
				mParent?.children.Remove(this);
				mParent = value;
				value?.children.Add(this);
				if (was != gameObject.activeInHierarchy)
					gameObject.Propagate(!was);
			}
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;

		public bool enabled
		{
			get => mEnabled;
			set
			{
				if (mEnabled == value)
					return;
				mEnabled = value;
				Toggled();
			}
		}

		internal virtual void Toggled() { }
	}

	public class MonoBehaviour : Behaviour
	{
		class Pending { public string method; public double due; public float rate; }

		internal bool awoken, started;
		List<Pending> invokes = new List<Pending>();

		internal override void Live(bool active)
		{
			if (active && !awoken)
			{
				awoken = true;
				Call("Awake");
			}
			if (awoken && enabled)
				Call(active ? "OnEnable" : "OnDisable");
		}

		internal override void Toggled()
		{
			if (awoken && gameObject.activeInHierarchy)
				Call(enabled ? "OnEnable" : "OnDisable");
		}

		internal override Component Copy(GameObject owner)
		{
			MonoBehaviour m = (MonoBehaviour)base.Copy(owner);
			m.awoken = m.started = false;
			m.invokes = new List<Pending>();
			return m;
		}

		// On scaled time; they keep firing while the object is inactive and end with Destroy.
		public void Invoke(string methodName, float time) => invokes.Add(new Pending { method = methodName, due = Host.now + time, rate = -1f });
		public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add(new Pending { method = methodName, due = Host.now + time, rate = repeatRate });
		public void CancelInvoke() => invokes.Clear();
		public void CancelInvoke(string methodName) => invokes.RemoveAll(p => p.method == methodName);
		public bool IsInvoking(string methodName) => invokes.Exists(p => p.method == methodName);

		internal void RunInvokes()
		{
			foreach (Pending p in invokes.ToArray())
			{
				if (p.due > Host.now + 1e-6 || !invokes.Contains(p))
					continue;
				if (p.rate < 0f)
					invokes.Remove(p);
				else
					p.due += p.rate;
				Call(p.method);
			}
		}

		internal void Call(string methodName, object value = null)
		{
			MethodInfo m = Host.Method(GetType(), methodName);
			if (m != null)
				Host.Guard(GetType().Name + "." + methodName, () => m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
		}
	}

	/// <summary>
	/// Host side, in Unity's place: the scene's objects, the frame loop and a fresh start.
	/// </summary>
	public static class Host
	{
		public const float FrameTime = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static List<Action> later = new List<Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static double now;

		public static GameObject[] Active() => objects.Where(g => g.activeInHierarchy).ToArray();

		// Runs at the start of the next frame, never inside the call that asks for it.
		internal static void Later(Action action) => later.Add(action);

		public static void Step(float seconds)
		{
			for (int i = Math.Max(1, (int)Math.Round(seconds / FrameTime)); i > 0; i--)
				Frame();
		}

		public static void Frame()
		{
			// Each frame advances a fixed 0.02 seconds times timeScale, unlike Unity, where
			// deltaTime is the measured length of the frame.
			Time.deltaTime = FrameTime * Time.timeScale;
			now += Time.deltaTime;
			List<Action> due = later;
			later = new List<Action>();
			foreach (Action a in due)
				Guard("a service's answer", a);
			MonoBehaviour[] live = Active().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour m in live)
				if (!m.started && m.enabled && m.gameObject.activeInHierarchy)
				{
					m.started = true;
					m.Call("Start");
				}
			foreach (MonoBehaviour m in live)
				if (m.started && m.enabled && m.gameObject.activeInHierarchy)
					m.Call("Update");
			foreach (MonoBehaviour m in objects.ToArray().SelectMany(g => g.GetComponents<MonoBehaviour>()))
				if (!m.destroyed)
					m.RunInvokes();
			Flush();
		}

		// Destroy everything and start afresh.
		public static void Reset()
		{
			destroyQueue.AddRange(objects.Where(g => g.transform.parent == null));
			Flush();
			later.Clear();
			now = 0;
			Time.timeScale = 1f;
			AudioListener.volume = 1f;
			PlayerPrefs.Reload();
			ChartboostSDK.Chartboost.videoAvailable = true;
			BillingStore.paid = false;
		}

		static void Flush()
		{
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				// Only GameObjects are handled, so Destroy on a component removes nothing in this
				// stub; Unity removes that component.
				if (o is GameObject g && !g.destroyed)
				{
					g.transform.parent?.children.Remove(g.transform);
					Kill(g, g.activeInHierarchy);
				}
			}
		}

		static void Kill(GameObject g, bool active)
		{
			foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>().Where(m => m.awoken))
			{
				if (active && m.enabled)
					m.Call("OnDisable");
				m.Call("OnDestroy");
			}
			foreach (Transform child in g.transform)
				Kill(child.gameObject, active && child.gameObject.activeSelf);
			g.destroyed = g.transform.destroyed = true;
			g.components.ForEach(c => c.destroyed = true);
			objects.Remove(g);
		}

		// A deep copy of the hierarchy; fields that point inside the original point at the copy.
		internal static GameObject Clone(GameObject original, Transform parent)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject Copy(GameObject from, Transform to)
			{
				GameObject go = new GameObject(from.name) { tag = from.tag };
				go.activeSelf = from.activeSelf;
				go.transform.position = from.transform.position;
				go.transform.parent = to;
				map[from] = go;
				map[from.transform] = go.transform;
				foreach (Component c in from.components)
					go.components.Add((Component)(map[c] = c.Copy(go)));
				foreach (Transform child in from.transform)
					Copy(child.gameObject, go.transform);
				return go;
			}
			GameObject root = Copy(original, null);
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c);
						if (v is Object o && map.TryGetValue(o, out Object m))
							f.SetValue(c, m);
						else if (v is Object[] array)
						{
							Object[] copy = (Object[])array.Clone();
							for (int i = 0; i < copy.Length; i++)
								if (!(copy[i] is null) && map.TryGetValue(copy[i], out m))
									copy[i] = m;
							f.SetValue(c, copy);
						}
					}
			root.activeSelf = false;
			root.transform.parent = parent;
			root.SetActive(original.activeSelf);
			return root;
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[(type, name)] = m;
			}
			return m;
		}

		// As in Unity's console, an exception in a script is printed and the loop goes on.
		internal static void Guard(string what, Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Console.WriteLine("Exception in " + what + ": " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e));
			}
		}
	}
}
