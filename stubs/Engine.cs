// Stand-in for the Unity engine (Unity 4's scripting API): objects, components and the frame loop
// that Unity runs, with only the members that src/ and the start call. Engine is the host's part:
// the start and the tests lay out the levels in code and advance frames with Engine.Run.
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

		public static Object Instantiate (Object original)
		{
			return ((GameObject)original).Copy ();
		}

		// The object goes at the end of the frame.
		public static void Destroy (Object obj)
		{
			((GameObject)obj).destroyed = true;
		}

		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool destroyed, kept;

		public GameObject (string name = "GameObject")
		{
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		// A RectTransform takes the place of the Transform, as in Unity.
		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			if (component is Transform)
			{
				components.Remove (transform);
				transform = component as Transform;
			}
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.objects.FirstOrDefault (o => o.activeInHierarchy && o.tag == tag);
		}

		// Calls the method on each script of the object; the host delivers OnTriggerEnter2D with it.
		public void SendMessage (string methodName, object value)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToArray ())
				Engine.Call (script, methodName, value);
		}

		internal GameObject Copy ()
		{
			GameObject copy = (GameObject)MemberwiseClone ();
			copy.components = components.Select (c => c.Clone (copy)).ToList ();
			copy.transform = copy.GetComponent<Transform> ();
			copy.transform.children = new List<Transform> ();
			Engine.objects.Add (copy);
			foreach (Transform child in transform.children)
				child.gameObject.Copy ().transform.SetParent (copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		internal Component Clone (GameObject owner)
		{
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print (object message)
		{
			Console.WriteLine (message);
		}

		// Runs up to the first yield at once, then on in the frame loop.
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Routine r = new Engine.Routine { owner = this, body = routine };
			if (r.Step ())
				Engine.routines.Add (r);
		}
	}

	// Positions are kept relative to the parent; rotation and scale don't carry to children.
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Transform parent { get; private set; }
		internal List<Transform> children = new List<Transform> ();

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform root { get { return parent == null ? this : parent.root; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children[index];
		}

		public Transform Find (string name)
		{
			return children.Find (c => c.gameObject.name == name);
		}

		// The world position stays, as with Unity's SetParent.
		public void SetParent (Transform p)
		{
			Vector3 world = position;
			if (parent != null)
				parent.children.Remove (this);
			parent = p;
			p.children.Add (this);
			position = world;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Application
	{
		public static int loadedLevel;

		// The level is laid out at the end of the frame.
		public static void LoadLevel (int index)
		{
			Engine.loading = index;
		}
	}

	/// <summary>
	/// The host's part of the engine: the levels that the start lays out, and the frame loop.
	/// </summary>
	public static class Engine
	{
		public static Action[] levels;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static int loading = -1;
		static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour> ();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;

			// False once the coroutine has ended.
			public bool Step ()
			{
				if (Time.time < until)
					return true;
				if (!body.MoveNext ())
					return false;
				WaitForSeconds wait = body.Current as WaitForSeconds;
				until = wait == null ? 0 : Time.time + wait.seconds;
				return true;
			}
		}

		// Advances the frames that fit in the given seconds of unscaled time.
		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds / Time.fixedDeltaTime); i++)
				Frame ();
		}

		public static void Reset ()
		{
			objects.Clear ();
			routines.Clear ();
			awoken.Clear ();
			started.Clear ();
			loading = -1;
			Time.time = 0;
			Time.timeScale = 1;
			PlayerPrefs.DeleteAll ();
		}

		static void Frame ()
		{
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Each (b => !awoken.Contains (b), b =>
			{
				awoken.Add (b);
				Call (b, "Awake");
				if (b.enabled)
					Call (b, "OnEnable");
			});
			Each (b => b.enabled && awoken.Contains (b) && !started.Contains (b), b =>
			{
				started.Add (b);
				IEnumerator routine = Call (b, "Start") as IEnumerator;
				if (routine != null)
					b.StartCoroutine (routine);
			});
			if (Time.timeScale > 0)
			{
				Each (b => b.enabled && started.Contains (b), b => Call (b, "FixedUpdate"));
				foreach (Rigidbody2D body in objects.Where (o => o.activeInHierarchy).Select (o => o.rigidbody2D).Where (b => b != null))
					body.position += body.velocity * Time.deltaTime;
			}
			Each (b => b.enabled && started.Contains (b), b => Call (b, "Update"));
			foreach (Routine r in routines.ToArray ())
				if (r.owner.gameObject.activeInHierarchy && !r.Step ())
					routines.Remove (r);
			End (o => o.destroyed || o.transform.root.gameObject.destroyed);
			if (loading >= 0)
			{
				Application.loadedLevel = loading;
				loading = -1;
				End (o => !o.transform.root.gameObject.kept);
				Each (b => true, b => Call (b, "OnLevelWasLoaded", Application.loadedLevel));
				levels[Application.loadedLevel] ();
			}
		}

		static void End (Predicate<GameObject> gone)
		{
			objects.RemoveAll (gone);
			routines.RemoveAll (r => !objects.Contains (r.owner.gameObject));
		}

		static void Each (Func<MonoBehaviour, bool> when, Action<MonoBehaviour> act)
		{
			foreach (GameObject o in objects.ToArray ())
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour> ().ToArray ())
					if (o.activeInHierarchy && when (b))
						act (b);
		}

		internal static object Call (MonoBehaviour script, string method, params object[] args)
		{
			MethodInfo m = script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke (script, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
