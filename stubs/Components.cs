// Stand-in for the Unity 4 engine's built-in components and physics (not the engine's code), with
// the members src/ calls. Art (textures, clips, materials) carries names only; colliders are
// axis-aligned boxes on their transform; a NavMeshAgent walks straight to its destination.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>World position and rotation are kept per transform; the parent is the hierarchy.</summary>
	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		private Transform _parent;

		/// <summary>
		/// Position and rotation are world values kept per transform, so moving or turning a parent
		/// leaves its children in place, unlike Unity.
		/// </summary>
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 localEulerAngles {
			get { return _parent == null ? eulerAngles : (Quaternion.Inverse(_parent.rotation) * rotation).eulerAngles; }
			set {
				Quaternion local = Quaternion.Euler(value.x, value.y, value.z);
				rotation = _parent == null ? local : _parent.rotation * local;
			}
		}

		public Transform parent {
			get { return _parent; }
			set {
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 InverseTransformPoint(Vector3 point) { return Quaternion.Inverse(rotation) * (point - position); }

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5f;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach (GameObject go in EngineHost.objects) {
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled) return cam;
				}
				return null;
			}
		}

		/// <summary>
		/// The camera's rect is ignored here; Unity maps into the camera's pixel rect.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			float aspect = (float)Screen.width / Screen.height;
			float x = (local.x / (local.z * tan * aspect) + 1f) * 0.5f * Screen.width;
			float y = (local.y / (local.z * tan) + 1f) * 0.5f * Screen.height;
			return new Vector3(x, y, local.z);
		}
	}

	public class AudioClip : Object {
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1f;
		public float volume = 1f;
		public bool mute;
		private float startTime = float.NegativeInfinity;

		/// <summary>
		/// Only the start time is kept: no sound plays, and isPlaying ignores pitch, which in Unity
		/// changes how long a clip plays.
		/// </summary>
		public void Play() { startTime = Time.time; }

		/// <summary>True from Play until the clip's length has passed.</summary>
		public bool isPlaying { get { return clip != null && Time.time < startTime + clip.length; } }
	}

	public class AudioListener : Behaviour { }

	public class AnimationClip : Object {
		public AnimationClip(string name) { this.name = name; }
	}

	public class AnimationState {
		public string name;
		public int layer;
		public float speed = 1f;
		public bool enabled;
		public readonly List<Transform> mixingTransforms = new List<Transform>();
		public void AddMixingTransform(Transform mix) { mixingTransforms.Add(mix); }
	}

	public class Animation : Behaviour, System.Collections.IEnumerable {
		private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] {
			get {
				AnimationState state;
				// An unknown name makes a new state here; Unity returns null.
				if (!states.TryGetValue(name, out state)) states[name] = state = new AnimationState { name = name };
				return state;
			}
		}

		/// <summary>Fades to the animation, out of the others on its layer.</summary>
		public void CrossFade(string animation) {
			// Switches at once; Unity fades over 0.3 seconds by default.
			AnimationState target = this[animation];
			foreach (AnimationState state in states.Values)
				if (state.layer == target.layer) state.enabled = state == target;
		}

		public System.Collections.IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }

		public bool IsPlaying(string name) { return states.ContainsKey(name) && states[name].enabled; }
	}

	public class Texture : Object {
		public Texture(string name) { this.name = name; }
	}

	public class Texture2D : Texture {
		public Texture2D(string name) : base(name) { }
	}

	public class Material : Object {
		public Color color = Color.white;
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Material(string name) { this.name = name; }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
	}

	public class Renderer : Component {
		public Material sharedMaterial;
	}

	public class GUIText : Behaviour {
		public string text = "";
		public Vector2 pixelOffset;
		public Material material = new Material("Font Material");
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
		public Texture texture;
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public bool freezeRotation;
		/// <summary>
		/// Nothing in the frame loop moves a body by its velocity, and there is no gravity, unlike
		/// Unity.
		/// </summary>
		public Vector3 velocity;

		/// <summary>
		/// Changes velocity directly and ignores mass; Unity applies a force, so mass matters.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) {
			Vector3 away = transform.position - explosionPosition;
			if (isKinematic || away.magnitude > explosionRadius) return;
			float falloff = 1f - away.magnitude / explosionRadius;
			velocity = velocity + (away.normalized + Vector3.up * upwardsModifier).normalized * explosionForce * falloff * Time.deltaTime;
		}
	}

	public class Collider : Component {
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class CharacterController : Collider {
		public Vector3 velocity { get; private set; }

		/// <summary>
		/// No collision and no CollisionFlags returned, unlike Unity's Move.
		/// </summary>
		public void Move(Vector3 motion) {
			transform.position = transform.position + motion;
			velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
		}
	}

	public class ParticleEmitter : Component { }

	public enum ObstacleAvoidanceType {
		NoObstacleAvoidance, LowQualityObstacleAvoidance, MedQualityObstacleAvoidance, GoodQualityObstacleAvoidance, HighQualityObstacleAvoidance
	}

	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public Vector3 velocity { get; set; }
		public bool updatePosition = true;
		public bool updateRotation = true;
		public ObstacleAvoidanceType obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
		private Vector3 _destination;
		private bool moving;

		public Vector3 destination {
			get { return _destination; }
			set { _destination = value; moving = true; }
		}

		public void Stop() {
			moving = false;
			velocity = Vector3.zero;
		}

		/// <summary>
		/// Unity keeps the agent on the NavMesh; this stub does not.
		/// </summary>
		public void Move(Vector3 offset) { transform.position = transform.position + offset; }

		/// <summary>Walks in a straight line to the destination at its speed.</summary>
		internal void Step(float deltaTime) {
			if (!enabled || !moving) return;
			Vector3 toGo = _destination - transform.position;
			if (toGo.magnitude <= speed * deltaTime) {
				if (updatePosition) transform.position = _destination;
				Stop();
				return;
			}
			velocity = toGo.normalized * speed;
			if (updatePosition) transform.position = transform.position + velocity * deltaTime;
			if (updateRotation) transform.rotation = Quaternion.LookRotation(new Vector3(toGo.x, 0, toGo.z));
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public float distance;
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics {
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, ~0);
		}

		/// <summary>Hits the nearest solid box on a layer in the mask; a ray that starts inside a box does not hit it.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			Vector3 d = direction.normalized;
			foreach (Collider c in (Collider[])Object.FindObjectsOfType(typeof(Collider))) {
				// Triggers are always skipped; Unity 4 raycasts hit them by default.
				if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
				Vector3 p = c.transform.position, h = c.size * 0.5f;
				float[] min = { p.x - h.x, p.y - h.y, p.z - h.z }, max = { p.x + h.x, p.y + h.y, p.z + h.z };
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					if (Math.Abs(dir[i]) < 1e-6f) {
						if (o[i] < min[i] || o[i] > max[i]) far = float.NegativeInfinity;
						continue;
					}
					float t1 = (min[i] - o[i]) / dir[i], t2 = (max[i] - o[i]) / dir[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (far < near || near < 0 || near > distance || near >= hitInfo.distance) continue;
				hitInfo = new RaycastHit { distance = near, point = origin + d * near, collider = c };
			}
			return hitInfo.collider != null;
		}

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) {
			RaycastHit hit;
			return Raycast(start, end - start, out hit, (end - start).magnitude, layerMask);
		}

		/// <summary>Sends OnTriggerEnter(other) to a trigger's object when a collider comes to overlap it.</summary>
		internal static void CheckTriggers() {
			Collider[] colliders = (Collider[])Object.FindObjectsOfType(typeof(Collider));
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider trigger in colliders) {
				if (!trigger.isTrigger) continue;
				foreach (Collider other in colliders) {
					if (other.gameObject == trigger.gameObject || !Overlap(trigger, other)) continue;
					now.Add((trigger, other));
					// Sent only to the trigger's object, with no Rigidbody needed and no Stay or
					// Exit; Unity also messages the other object and needs a Rigidbody in the
					// pair.
					if (!touching.Contains((trigger, other)) && trigger.gameObject.activeInHierarchy && other.gameObject.activeInHierarchy)
						trigger.gameObject.SendMessage("OnTriggerEnter", other);
				}
			}
			touching = now;
		}

		private static bool Overlap(Collider a, Collider b) {
			Vector3 gap = a.transform.position - b.transform.position, reach = (a.size + b.size) * 0.5f;
			return Math.Abs(gap.x) <= reach.x && Math.Abs(gap.y) <= reach.y && Math.Abs(gap.z) <= reach.z;
		}
	}
}
