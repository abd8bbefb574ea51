// Stand-in for Unity's physics, navigation, animation, audio and camera components: sphere
// colliders and a character controller, rigidbodies moved by their velocity, contact messages,
// raycasts, a straight-line NavMeshAgent, clip timing and recorded sounds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		/// <summary>
		/// Every collider here is a sphere of this radius around center, whatever its type; Unity
		/// gives each collider type its own shape, and the base Collider has no radius.
		/// </summary>
		public float radius = 0.5f;

		internal Vector3 worldCenter { get { return transform.position + transform.rotation * center; } }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) if (t.rigidbody) return t.rigidbody;
				return null;
			}
		}
	}

	public class SphereCollider : Collider { }

	/// <summary>Moves while enabled; the ground is at y = 0.</summary>
	public class CharacterController : Collider
	{
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }

		public void Move(Vector3 motion)
		{
			if (!enabled) return;
			Vector3 from = transform.position, to = from + motion;
			isGrounded = to.y <= 0;
			if (isGrounded) to.y = 0;
			transform.position = to;
			velocity = Time.deltaTime > 0 ? (to - from) / Time.deltaTime : Vector3.zero;
		}
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;

		/// <summary>Unit mass: an impulse adds to the velocity at once, a force over one physics step.</summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			velocity = velocity + (mode == ForceMode.Impulse ? force : force * Time.fixedDeltaTime);
		}

		/// <summary>
		/// The position is ignored here, so no torque results, unlike Unity.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }
	}

	public class Collision
	{
		readonly Collider other;

		internal Collision(Collider other) { this.other = other; }

		public GameObject gameObject { get { return other.gameObject; } }
		public Transform transform { get { return other.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public Transform transform;
		public Rigidbody rigidbody;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		internal static readonly HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();

		/// <summary>Nearest collider the ray enters within distance and layer mask; one the ray starts inside is passed over.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			float nearest = distance;
			bool found = false;
			foreach (Collider c in Colliders().Where(c => ((1 << c.gameObject.layer) & layerMask) != 0))
			{
				Vector3 oc = origin - c.worldCenter;
				float b = Vector3.Dot(oc, direction), inside = Vector3.Dot(oc, oc) - c.radius * c.radius, disc = b * b - inside;
				if (inside <= 0 || disc < 0) continue;
				float t = -b - (float)Math.Sqrt(disc);
				if (t < 0 || t > nearest) continue;
				nearest = t;
				found = true;
				hitInfo.point = origin + direction * t;
				hitInfo.normal = (hitInfo.point - c.worldCenter).normalized;
				hitInfo.transform = c.transform;
				hitInfo.rigidbody = c.attachedRigidbody;
			}
			return found;
		}

		static List<Collider> Colliders()
		{
			return Engine.Live<Collider>().Where(c => c.enabled).ToList();
		}

		/// <summary>Moves non-kinematic bodies, then sends the enter messages of contacts that began.</summary>
		internal static void Step()
		{
			// No gravity is added here, while Unity pulls every body that has useGravity set,
			// which is the default.
			foreach (Rigidbody body in Engine.Live<Rigidbody>().ToList())
				if (!body.isKinematic) body.transform.position = body.transform.position + body.velocity * Time.fixedDeltaTime;

			List<Collider> all = Colliders();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.transform.root == b.transform.root || Vector3.Distance(a.worldCenter, b.worldCenter) >= a.radius + b.radius) continue;
					Tuple<Collider, Collider> pair = Tuple.Create(a, b);
					now.Add(pair);
					if (contacts.Contains(pair)) continue;
					// Only enter messages are sent, none for stay or exit as in Unity, and a
					// trigger pair gets them without any rigidbody, which Unity requires.
					if (a.isTrigger || b.isTrigger)
					{
						a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
						b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
					}
					else if (a.attachedRigidbody || b.attachedRigidbody)
					{
						a.gameObject.SendMessage("OnCollisionEnter", new Collision(b), SendMessageOptions.DontRequireReceiver);
						b.gameObject.SendMessage("OnCollisionEnter", new Collision(a), SendMessageOptions.DontRequireReceiver);
					}
				}
			contacts.Clear();
			contacts.UnionWith(now);
		}
	}

	/// <summary>Walks straight to its destination while enabled, stopping once within stoppingDistance.</summary>
	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination;
		public float speed = 3.5f;
		public float stoppingDistance;

		internal void Step()
		{
			Vector3 to = destination - transform.position;
			if (to.magnitude > stoppingDistance) transform.position = transform.position + to.normalized * Math.Min(speed * Time.deltaTime, to.magnitude);
		}
	}

	public class AnimationState
	{
		public float speed = 1;
		public float length = 1;
		internal float startedAt = float.NegativeInfinity;

		internal bool playing { get { return Time.time - startedAt < length; } }
	}

	/// <summary>A clip plays for its state's length of game time; starting a playing clip again does nothing.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		public bool Play(string name)
		{
			if (!this[name].playing) this[name].startedAt = Time.time;
			// This always returns true here, while Unity returns false when no clip has that name.
			return true;
		}

		public void CrossFade(string name, float fadeLength) { Play(name); }

		public bool IsPlaying(string name) { return states.ContainsKey(name) && states[name].playing; }

		internal override void Cloned()
		{
			states = states.ToDictionary(s => s.Key, s => new AnimationState { speed = s.Value.speed, length = s.Value.length });
		}
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { Engine.sounds.Add(clip.name); }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
	}
}
