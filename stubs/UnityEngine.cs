// Stand-in for the game engine, which these machines lack: only the members that src/ calls, and
// the frame loop (Engine) that example/ drives. Not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }

	public enum KeyCode { Escape }

	public class Object
	{
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject from = (GameObject)original;
			GameObject copy = new GameObject (from.name + "(Clone)") { tag = from.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			from.components.Skip (1).ToList ().ForEach (c => copy.Add ((Component)c.MemberwiseClone ()));
			return copy;
		}

		public static void Destroy (Object obj)
		{
			Engine.dead.Add ((GameObject)obj);
		}
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public bool active = true;
		public List<Component> components = new List<Component> ();
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = (Transform)AddComponent (typeof(Transform));
			Engine.objects.Add (this);
		}

		public Rigidbody rigidbody => GetComponent<Rigidbody> ();

		public Component AddComponent (Type type) => Add ((Component)Activator.CreateInstance (type));

		internal Component Add (Component c)
		{
			c.gameObject = this;
			c.started = false;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component => (T)GetComponent (typeof(T));

		public Component GetComponent (Type type) => components.Find (type.IsInstanceOfType);

		public void SetActive (bool value) => active = value;

		public static GameObject Find (string name) => Engine.Live.FirstOrDefault (g => g.name == name);

		public static GameObject FindWithTag (string tag) => Engine.Live.FirstOrDefault (g => g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;

		public Transform transform => gameObject.transform;

		public Rigidbody rigidbody => gameObject.rigidbody;

		public GUIText guiText => gameObject.GetComponent<GUIText> ();
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine (IEnumerator routine) => Engine.Step (new Engine.Routine { owner = this, body = routine });
	}

	public class GUIText : Component
	{
		public string text;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 forward => Turn (N.Vector3.UnitZ);

		public Vector3 up => Turn (N.Vector3.UnitY);

		Vector3 Turn (N.Vector3 axis) => N.Vector3.Transform (axis, N.Quaternion.Normalize (rotation));

		public void LookAt (Transform target)
		{
			rotation = N.Quaternion.CreateFromRotationMatrix (N.Matrix4x4.CreateWorld (N.Vector3.Zero, position - target.position, N.Vector3.UnitY));
		}

		public void Rotate (Vector3 eulers)
		{
			float r = MathF.PI / 180;
			rotation = (N.Quaternion)rotation * N.Quaternion.CreateFromYawPitchRoll (eulers.y * r, eulers.x * r, eulers.z * r);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;

		public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// This stub has no mass and no gravity. Force adds force times the frame time and
			// Impulse adds the force itself, as Unity does for a body of mass 1. Unity's bodies
			// also fall under gravity unless it is turned off.
			velocity += mode == ForceMode.Impulse ? force : force * Engine.dt;
		}

		public void AddTorque (Vector3 torque)
		{
			angularVelocity += torque * Engine.dt;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

		public static Vector3 zero => default;

		public static Vector3 up => N.Vector3.UnitY;

		public static implicit operator N.Vector3 (Vector3 v) => new N.Vector3 (v.x, v.y, v.z);

		public static implicit operator Vector3 (N.Vector3 v) => new Vector3 (v.X, v.Y, v.Z);

		public static Vector3 operator + (Vector3 a, Vector3 b) => N.Vector3.Add (a, b);

		public static Vector3 operator - (Vector3 a, Vector3 b) => N.Vector3.Subtract (a, b);

		public static Vector3 operator * (Vector3 a, float f) => N.Vector3.Multiply (a, f);

		public static Vector3 Scale (Vector3 a, Vector3 b) => N.Vector3.Multiply (a, b);

		public static float Magnitude (Vector3 a) => ((N.Vector3)a).Length ();

		public void Normalize () => this = N.Vector3.Normalize (this);

		public override string ToString () => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity => N.Quaternion.Identity;

		public static implicit operator N.Quaternion (Quaternion q) => new N.Quaternion (q.x, q.y, q.z, q.w);

		public static implicit operator Quaternion (N.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
	}

	public struct Matrix4x4
	{
		public N.Matrix4x4 m;

		public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s)
		{
			return new Matrix4x4 { m = N.Matrix4x4.CreateScale (s) * N.Matrix4x4.CreateFromQuaternion (q) * N.Matrix4x4.CreateTranslation (pos) };
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);
	}

	public static class GUI
	{
		public static Matrix4x4 matrix;

		public static void Box (Rect r, string text)
		{
			N.Vector2 at = N.Vector2.Transform (new N.Vector2 (r.x, r.y), matrix.m);
			N.Vector2 size = N.Vector2.TransformNormal (new N.Vector2 (r.width, r.height), matrix.m);
			Engine.boxes.Add ($"{at.X},{at.Y} {size.X}x{size.Y} {text}");
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are plain fields that Main and the tests set, whereas Unity's Screen.width and
		/// height are read-only and report the real window.
		/// </summary>
		public static int width = 1920, height = 1080;
	}

	public static class Input
	{
		/// <summary>
		/// This gives exactly 1, -1 or 0 from held button names, the negative one named with a
		/// leading minus. It has none of Unity's axis settings or smoothing.
		/// </summary>
		public static float GetAxis (string name) => GetButton (name) ? 1 : GetButton ("-" + name) ? -1 : 0;

		public static bool GetButton (string name) => Engine.held.Contains (name);

		public static bool GetButtonDown (string name) => GetButton (name) && !Engine.before.Contains (name);

		public static bool GetKeyDown (KeyCode key) => GetButtonDown (key.ToString ());
	}

	public static class Application
	{
		public static void LoadLevel (string name) => Engine.next = name;

		public static void Quit () => Engine.quit = true;
	}

	// The engine's part: the loaded level, the inputs and the frame loop, 1/60 s a frame.
	public static class Engine
	{
		public const float dt = 1 / 60f;
		public static Dictionary<string, Action> levels = new Dictionary<string, Action> ();
		public static List<GameObject> objects = new List<GameObject> ();
		public static List<string> boxes = new List<string> ();
		public static HashSet<string> held = new HashSet<string> (), before = held;
		public static string level, next;
		public static bool quit;
		public static int frame;
		internal static List<GameObject> dead = new List<GameObject> ();
		static List<Routine> routines = new List<Routine> ();
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)> ();

		public class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int wake;
		}

		public static IEnumerable<GameObject> Live => objects.Where (g => g.active);

		public static void Load (string name)
		{
			objects = new List<GameObject> ();
			routines.Clear ();
			touching.Clear ();
			level = name;
			next = null;
			levels[name] ();
		}

		public static void Frame (IEnumerable<string> inputs)
		{
			frame++;
			before = held;
			held = new HashSet<string> (inputs);
			List<MonoBehaviour> scripts = Live.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour s in scripts.Where (s => !s.started)) {
				s.started = true;
				Call (s, "Start");
			}
			scripts.ForEach (s => Call (s, "Update"));
			routines.Where (r => r.wake <= frame).ToList ().ForEach (Step);
			boxes.Clear ();
			GUI.matrix.m = N.Matrix4x4.Identity;
			scripts.ForEach (s => Call (s, "OnGUI"));
			List<GameObject> bodies = Live.Where (g => g.rigidbody != null).ToList ();
			foreach (GameObject g in bodies) {
				N.Vector3 spin = g.rigidbody.angularVelocity;
				g.transform.position += g.rigidbody.velocity * dt;
				if (spin != N.Vector3.Zero) {
					g.transform.rotation = N.Quaternion.CreateFromAxisAngle (N.Vector3.Normalize (spin), spin.Length () * dt) * g.transform.rotation;
				}
			}
			foreach (GameObject a in bodies) {
				foreach (GameObject b in bodies.Where (b => b != a)) {
					// Bodies touch when their centres are less than 2 apart, whereas Unity tests
					// their colliders.
					if (Vector3.Magnitude (a.transform.position - b.transform.position) >= 2) {
						touching.Remove ((a, b));
					} else if (touching.Add ((a, b))) {
						Send (a, "OnCollisionEnter", new Collision { gameObject = b });
					}
				}
			}
			dead.ForEach (g => objects.Remove (g));
			routines.RemoveAll (r => dead.Contains (r.owner.gameObject));
			dead.Clear ();
			if (next != null) {
				Load (next);
			}
		}

		// Messages are found by name, as the engine finds them; one that returns IEnumerator runs as a coroutine.
		public static void Send (GameObject g, string message, params object[] args)
		{
			g.components.OfType<MonoBehaviour> ().ToList ().ForEach (s => Call (s, message, args));
		}

		static void Call (MonoBehaviour s, string message, params object[] args)
		{
			System.Reflection.MethodInfo m = s.GetType ().GetMethod (message);
			if (m != null && Safe (() => m.Invoke (s, args)) is IEnumerator routine) {
				s.StartCoroutine (routine);
			}
		}

		internal static void Step (Routine r)
		{
			routines.Remove (r);
			if (Safe (r.body.MoveNext)) {
				// WaitForSeconds is rounded to whole frames of a fixed 1/60 s, so 5 s wakes 300
				// frames on, whereas Unity waits on elapsed game time.
				r.wake = frame + (r.body.Current is WaitForSeconds w ? (int)MathF.Round (w.seconds / dt) : 1);
				routines.Add (r);
			}
		}

		// A script's exception is printed and the frame goes on, as the engine's console does.
		static T Safe<T> (Func<T> run)
		{
			try {
				return run ();
			} catch (Exception e) {
				Console.Error.WriteLine (e.GetBaseException ());
				return default;
			}
		}
	}
}
