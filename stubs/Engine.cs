// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): objects and components, the frame
// loop with its messages and coroutines, 2D triggers, the orthographic camera, and the renderers,
// sound and UI text that the game's scripts call, with no window or sound device. Host is the
// player's side: it runs the frames, sets the screen and the pointer, and clears the scene. Not
// Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		// Unity null: a destroyed object equals null and is false.
		public static bool operator ==(Object a, Object b) {
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			T copy = Instantiate(original);
			Transform transform = Owner(copy).transform;
			transform.position = position;
			transform.rotation = rotation;
			return copy;
		}

		// Copies the whole object tree, pointing references inside it at the copies.
		public static T Instantiate<T>(T original) where T : Object {
			var copies = new Dictionary<Object, Object>();
			foreach (GameObject gameObject in Host.Tree(Owner(original))) {
				var copy = (GameObject)gameObject.MemberwiseClone();
				copy.components = new List<Component>();
				copies[gameObject] = copy;
				foreach (Component component in gameObject.components) {
					var clone = (Component)component.MemberwiseClone();
					if (clone is MonoBehaviour behaviour) {
						behaviour.awoken = behaviour.started = false;
					}
					copies[component] = clone;
					copy.components.Add(clone);
					Host.all.Add(clone);
				}
			}
			foreach (Object copy in copies.Values) {
				for (Type type = copy.GetType(); type != null; type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (field.GetValue(copy) is Object value && copies.TryGetValue(value, out Object inTree)) {
							field.SetValue(copy, inTree);
						}
					}
				}
				if (copy is Transform transform) {
					transform.children = transform.children.Select(child => (Transform)copies[child]).ToList();
				}
			}
			GameObject root = (GameObject)copies[Owner(original)];
			root.prefab = false;
			root.transform.parentTransform = null;
			return (T)copies[original];
		}

		public static void Destroy(Object obj) {
			// Only game objects can be destroyed here, and a component throws on the cast. Unity
			// removes just that component.
			Host.destroys.Add((GameObject)obj);
		}

		static GameObject Owner(Object obj) => obj as GameObject ?? ((Component)obj).gameObject;
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool prefab;
		bool active = true;

		public GameObject() {
			AddComponent<Transform>();
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		internal bool Live => active && !prefab && !destroyed && (transform.parent is null || transform.parent.gameObject.Live);

		public void SetActive(bool value) {
			// No OnEnable or OnDisable message is sent here, unlike Unity.
			active = value;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			// Awake waits for the next Frame here, while Unity calls it as soon as the component
			// is added to an active object.
			T component = new T { gameObject = this };
			components.Add(component);
			Host.all.Add(component);
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	// Position composes with the parent's; rotation and scale don't.
	public class Transform : Component, IEnumerable {
		internal List<Transform> children = new List<Transform>();
		internal Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Vector3 position {
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		// Turns the forward axis to the target, keeping the world's up.
		public void LookAt(Vector3 target) {
			Vector3 d = target - position;
			float pitch = -Mathf.Atan2(d.y, (float)Math.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
			rotation = Quaternion.Euler(pitch, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}

		public IEnumerator GetEnumerator() => children.GetEnumerator();
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public void StartCoroutine(string methodName) {
			Host.Resume(new Host.Routine { owner = this, body = (IEnumerator)Host.Send(this, methodName) });
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	// Mass 1, no gravity and no drag.
	public class Rigidbody2D : Component {
		public Vector2 velocity;

		public void AddForce(Vector2 force) {
			velocity += force * Time.deltaTime;
		}
	}

	public abstract class Collider2D : Component {
		public bool isTrigger;
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size;
		public override Bounds bounds => new Bounds(transform.position, size);
	}

	public class CircleCollider2D : Collider2D {
		public float radius;
		public override Bounds bounds => new Bounds(transform.position, new Vector3(radius * 2, radius * 2, 0));
	}

	public static class Physics2D {
		/// <summary>
		/// Every collider counts as its axis-aligned box here, circles included, while Unity tests
		/// each collider's real shape.
		/// </summary>
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) {
			return Host.Colliders().Where(collider => {
				Bounds b = collider.bounds;
				float dx = Math.Max(Math.Max(b.min.x - point.x, point.x - b.max.x), 0);
				float dy = Math.Max(Math.Max(b.min.y - point.y, point.y - b.max.y), 0);
				return dx * dx + dy * dy <= radius * radius;
			}).ToArray();
		}
	}

	// Orthographic, looking along +z.
	public class Camera : Component {
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;

		/// <summary>
		/// The first camera created counts as main here, while Unity looks for the camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main => Host.all.OfType<Camera>().FirstOrDefault();

		float UnitsPerPixel => orthographicSize * 2 / Screen.height;

		public Vector3 WorldToScreenPoint(Vector3 point) {
			Vector3 d = point - transform.position;
			return new Vector3(d.x / UnitsPerPixel + Screen.width / 2f, d.y / UnitsPerPixel + Screen.height / 2f, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 point) {
			return transform.position + new Vector3((point.x - Screen.width / 2f) * UnitsPerPixel, (point.y - Screen.height / 2f) * UnitsPerPixel, point.z);
		}
	}

	// Missing art: a blank placeholder with a size in world units.
	public class Sprite : Object {
		public Vector2 size;
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public bool enabled = true;
		public Bounds bounds => new Bounds(transform.position, sprite is null ? Vector3.zero : (Vector3)sprite.size);
	}

	public class AudioSource : Component {
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play keeps isPlaying true until Stop. There is no clip, so unlike Unity it never turns
		/// false at a clip's end.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class CanvasRenderer : Component { }

	public static class Host {
		internal class Routine {
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal double until;
		}

		internal static readonly List<Component> all = new List<Component>();
		internal static readonly List<GameObject> destroys = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static double time;

		public static void SetScreen(int width, int height, float dpi) {
			Screen.width = width;
			Screen.height = height;
			Screen.dpi = dpi;
		}

		public static void SetPointer(Vector2 screenPosition, bool pressed) {
			Input.mousePosition = screenPosition;
			Input.pressed = pressed;
		}

		// Keeps the object out of the frame loop, as a prefab asset.
		public static GameObject Prefab(GameObject gameObject) {
			gameObject.prefab = true;
			return gameObject;
		}

		// A UI button: its action runs as within a frame, whose end then destroys what it asked to.
		public static void Press(Action button) {
			button();
			EndFrame();
		}

		public static void Frame(float seconds) {
			Time.deltaTime = seconds;
			time += seconds;
			MonoBehaviour[] behaviours = all.OfType<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.awoken && b.gameObject.Live)) {
				b.awoken = true;
				Send(b, "Awake");
			}
			foreach (MonoBehaviour b in behaviours.Where(b => b.awoken && !b.started && b.gameObject.Live)) {
				b.started = true;
				Send(b, "Start");
			}
			StepPhysics(seconds);
			Broadcast(behaviours, "Update");
			foreach (Routine routine in routines.ToArray()) {
				if (!routine.owner.gameObject.Live) {
					routines.Remove(routine);
				} else if (time >= routine.until) {
					Resume(routine);
				}
			}
			Broadcast(behaviours, "LateUpdate");
			EndFrame();
		}

		public static void Clear() {
			destroys.AddRange(all.Select(c => c.gameObject).Where(g => g.transform.parent is null).Distinct());
			EndFrame();
			routines.Clear();
			touching.Clear();
			time = 0;
			Time.deltaTime = 0;
			SetPointer(Vector2.zero, false);
		}

		internal static IEnumerable<GameObject> Tree(GameObject root) {
			return new[] { root }.Concat(root.transform.children.SelectMany(child => Tree(child.gameObject)));
		}

		internal static IEnumerable<Collider2D> Colliders() => all.OfType<Collider2D>().Where(c => c.gameObject.Live);

		// Messages are found by name, private ones included.
		internal static object Send(MonoBehaviour target, string message, params object[] args) {
			MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method?.Invoke(target, args);
		}

		internal static void Resume(Routine routine) {
			if (!routine.body.MoveNext()) {
				routines.Remove(routine);
				return;
			}
			var wait = routine.body.Current as WaitForSeconds;
			routine.until = time + (wait == null ? 1e-6 : wait.seconds - 1e-4);
			if (!routines.Contains(routine)) {
				routines.Add(routine);
			}
		}

		static void Broadcast(MonoBehaviour[] behaviours, string message) {
			foreach (MonoBehaviour b in behaviours.Where(b => b.started && b.gameObject.Live)) {
				Send(b, message);
			}
		}

		static void StepPhysics(float seconds) {
			foreach (Rigidbody2D body in all.OfType<Rigidbody2D>().Where(b => b.gameObject.Live)) {
				body.transform.position += (Vector3)(body.velocity * seconds);
			}
			Collider2D[] colliders = Colliders().ToArray();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					// Pairs overlap by axis-aligned boxes with strict inequalities, so circles act
					// as squares and boxes that only touch at an edge don't count. Unity uses the
					// shapes' actual contact.
					if ((a.isTrigger || b.isTrigger) && (a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>()) && Overlap(a.bounds, b.bounds)) {
						now.Add((a, b));
					}
				}
			}
			var entered = now.Except(touching).ToArray();
			var exited = touching.Except(now).ToArray();
			touching = now;
			Trigger(entered, "OnTriggerEnter2D");
			Trigger(exited, "OnTriggerExit2D");
		}

		// A pair whose collider is gone or inactive drops out with no message.
		static void Trigger((Collider2D, Collider2D)[] pairs, string message) {
			foreach (var (a, b) in pairs) {
				foreach (var (to, other) in new[] { (a, b), (b, a) }) {
					if (a.gameObject.Live && b.gameObject.Live) {
						foreach (MonoBehaviour behaviour in to.gameObject.components.OfType<MonoBehaviour>().ToArray()) {
							Send(behaviour, message, other);
						}
					}
				}
			}
		}

		static bool Overlap(Bounds a, Bounds b) {
			return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
		}

		static void EndFrame() {
			foreach (GameObject root in destroys.ToArray()) {
				if (root.destroyed) {
					continue;
				}
				root.transform.parentTransform?.children.Remove(root.transform);
				foreach (GameObject gameObject in Tree(root).ToArray()) {
					gameObject.destroyed = true;
					foreach (Component component in gameObject.components) {
						if (component is MonoBehaviour b && b.awoken) {
							Send(b, "OnDestroy");
						}
						component.destroyed = true;
						all.Remove(component);
					}
				}
			}
			destroys.Clear();
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}
}
