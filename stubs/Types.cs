// Stand-in for the Unity engine (Unity 4's scripting API): values, time, settings, 2D physics,
// rendering, sound and UI, with only the members that src/ and the start call. Nothing is drawn
// or heard: each component keeps its state so that it can be read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 up { get { return new Vector2 (0, 1); } }
		public static Vector2 right { get { return new Vector2 (1, 0); } }

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp (t, 0f, 1f);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color clear { get { return new Color (0, 0, 0, 0); } }
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color (Color32 c) { return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public static class Mathf
	{
		public static int Clamp (int value, int min, int max) { return Math.Min (Math.Max (value, min), max); }
		public static float Clamp (float value, float min, float max) { return Math.Min (Math.Max (value, min), max); }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		// The maximum is exclusive.
		public static int Range (int min, int max) { return random.Next (min, max); }
		public static float Range (float min, float max) { return min + (float)random.NextDouble () * (max - min); }
	}

	public static class Time
	{
		// One frame of the host's loop is one physics step.
		public const float fixedDeltaTime = 0.02f;
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed here at 1920 by 1080 and settable, whereas Unity's Screen.width and height are
		/// read-only and give the real display size.
		/// </summary>
		public static int width = 1920;
		public static int height = 1080;
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key)
		{
			int value;
			ints.TryGetValue (key, out value);
			return value;
		}

		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public class HideInInspector : Attribute
	{
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main { get { return GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera> (); } }

		// Orthographic: the screen's height spans twice orthographicSize around the camera.
		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			float unit = 2 * orthographicSize / Screen.height;
			return transform.position + new Vector3 ((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
		}
	}

	// Velocity moves the body each physics step; there is no gravity or collision response.
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public void AddForce (Vector2 force)
		{
			// Velocity changes at once here, whereas Unity's AddForce in its default Force mode
			// takes effect during the next physics step.
			velocity = velocity + force * (Time.fixedDeltaTime / mass);
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);
	}

	public static class Physics2D
	{
		// True when the segment crosses an active box collider, centred on its object, on a layer in the mask.
		public static bool Linecast (Vector2 start, Vector2 end, int layerMask)
		{
			// Unity's Linecast returns a RaycastHit2D that converts to bool. Here it returns a
			// bool and tests box colliders only, with no offset, scale or rotation.
			foreach (GameObject o in Engine.objects)
			{
				BoxCollider2D box = o.GetComponent<BoxCollider2D> ();
				if (box == null || !box.enabled || !o.activeInHierarchy || (layerMask & 1 << o.layer) == 0)
					continue;
				Vector2 c = o.transform.position;
				float t0 = 0, t1 = 1;
				if (Slab (start.x, end.x - start.x, c.x, box.size.x / 2, ref t0, ref t1) && Slab (start.y, end.y - start.y, c.y, box.size.y / 2, ref t0, ref t1))
					return true;
			}
			return false;
		}

		static bool Slab (float s, float d, float c, float half, ref float t0, ref float t1)
		{
			if (d == 0)
				return Math.Abs (s - c) <= half;
			float a = (c - half - s) / d, b = (c + half - s) / d;
			t0 = Math.Max (t0, Math.Min (a, b));
			t1 = Math.Min (t1, Math.Max (a, b));
			return t0 <= t1;
		}
	}

	public struct LayerMask
	{
		// Unity's built-in layers; "Ground" is the project's own user layer, kept in its settings.
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Ground" };

		public static int NameToLayer (string layerName) { return Array.IndexOf (names, layerName); }
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Animator : Behaviour
	{
		// Bools and triggers as last set.
		public Dictionary<string, bool> parameters = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) { parameters[name] = value; }
		/// <summary>
		/// A trigger stays true here until set again, whereas Unity clears it once a transition
		/// uses it.
		/// </summary>
		public void SetTrigger (string name) { parameters[name] = true; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool mute;
		public bool isPlaying;

		public void Play () { isPlaying = true; }
		public void Pause () { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Toggle : Behaviour
	{
		/// <summary>
		/// Setting isOn here calls nothing, whereas in Unity it fires the toggle's onValueChanged
		/// listeners.
		/// </summary>
		public bool isOn;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown (PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp (PointerEventData eventData);
	}

	public interface IPointerExitHandler
	{
		void OnPointerExit (PointerEventData eventData);
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
		string id { get; }
	}
}
