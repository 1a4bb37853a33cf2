// Stand-in for Unity's built-in components and assets (UnityEngine): cameras, physics casts, rigidbodies, animators,
// legacy animation, audio and Resources. Assets are blank placeholders; nothing is rendered.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Material : Object { public Color color = Color.white; public Texture mainTexture; }
	public class AudioClip : Object { public float length = 1f; }
	public class AnimationClip : Object { public float length = 1f; }
	public class RuntimeAnimatorController : Object { }
	public class Avatar : Object { }

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();
		/// <summary>Host side: makes an asset loadable under a path; a GameObject becomes a prefab.</summary>
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject go) Host.Prefab(go);
			registry[path] = asset;
		}
		public static Object Load(string path) { return registry.TryGetValue(path, out Object o) ? o : null; }
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public static Camera main
		{
			get
			{
				return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
	}

	public class Canvas : Behaviour { }

	public struct RaycastHit
	{
		public float distance;
		public Vector3 point;
		public Transform transform;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		/// <summary>Every active object on a masked layer stands in as a sphere of this radius at its position.</summary>
		public const float ColliderRadius = 0.5f;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return SphereCast(origin, 0f, direction, out hitInfo, maxDistance, layerMask);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			// With no mask this stub tests every layer, where Unity's default mask,
			// Physics.DefaultRaycastLayers, leaves out the Ignore Raycast layer.
			return Raycast(origin, direction, out hitInfo, maxDistance, ~0);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, Mathf.Infinity, ~0);
		}

		/// <summary>Sweeps a sphere along the ray and reports the nearest object it touches; objects it starts inside are skipped, as in Unity.</summary>
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (GameObject go in Host.SceneObjects())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				Vector3 center = go.transform.position;
				float r = ColliderRadius + radius;
				Vector3 m = origin - center;
				float b = Vector3.Dot(m, d);
				float c = Vector3.Dot(m, m) - r * r;
				if (c <= 0f) continue;
				float disc = b * b - c;
				if (disc < 0f) continue;
				float t = -b - Mathf.Sqrt(disc);
				if (t < 0f || t > maxDistance || t >= best) continue;
				best = t;
				Vector3 at = origin + d * t;
				hitInfo.distance = t;
				hitInfo.point = at + (center - at).normalized * radius;
				hitInfo.transform = go.transform;
			}
			return best < float.MaxValue;
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		bool kinematic;
		public float mass = 1f;
		public Vector3 velocity;

		public bool isKinematic
		{
			get { return kinematic; }
			set { kinematic = value; if (value) velocity = Vector3.zero; }
		}

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (kinematic) return;
			switch (mode)
			{
				case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}

		/// <summary>
		/// Gravity and velocity are applied in Update with Time.deltaTime each rendered frame,
		/// where Unity's physics moves rigidbodies on its fixed time step.
		/// </summary>
		void Update()
		{
			if (kinematic) return;
			if (useGravity) velocity += Physics.gravity * Time.deltaTime;
			transform.position += velocity * Time.deltaTime;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute, loop, playOnAwake;
		public bool isPlaying { get; private set; }
		/// <summary>What this source played, in order.</summary>
		public List<AudioClip> played = new List<AudioClip>();

		/// <summary>
		/// isPlaying stays true until Stop, since no audio runs here; in Unity it turns false by
		/// itself once a clip that does not loop ends.
		/// </summary>
		public void Play() { isPlaying = true; Record(clip); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { Record(oneShot); }
		public void PlayOneShot(AudioClip oneShot, float volumeScale) { Record(oneShot); }
		void Record(AudioClip c)
		{
			played.Add(c);
			Host.soundsPlayed.Add(c);
		}
	}

	public struct AnimatorStateInfo
	{
		internal string name;
		public float normalizedTime;
		public float length;
		/// <summary>
		/// Only the bare state name matches here; Unity's IsName also accepts the layer-qualified
		/// name.
		/// </summary>
		public bool IsName(string stateName) { return name == stateName; }
	}

	public struct AnimatorClipInfo
	{
		public AnimationClip clip;
		public float weight;
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	/// <summary>Keeps parameters and one current state per animator; the state's time runs with the frame loop and its
	/// StateMachineBehaviours are told of it. The host sets the state, as Unity's controller asset would.</summary>
	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public Avatar avatar;
		public float speed = 1f;
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, int> ints = new Dictionary<string, int>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, bool> triggers = new Dictionary<string, bool>();
		string stateName = string.Empty;
		AnimationClip stateClip = new AnimationClip { name = "placeholder" };
		float stateTime;
		List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
		/// <summary>
		/// Nothing consumes a trigger here, so it stays set until ResetTrigger; in Unity a
		/// transition that uses the trigger clears it.
		/// </summary>
		public void SetTrigger(string name) { triggers[name] = true; }
		public void ResetTrigger(string name) { triggers.Remove(name); }
		/// <summary>Host side: whether a trigger was set and not yet reset.</summary>
		public bool IsTriggerSet(string name) { return triggers.ContainsKey(name); }
		public void Rebind() { stateTime = 0f; }
		public void Play(string name) { SetCurrentState(name, stateClip.length); }

		/// <summary>Host side: enters a state with a clip of the given length and the behaviours attached to it.</summary>
		public void SetCurrentState(string name, float clipLength = 1f, params StateMachineBehaviour[] stateBehaviours)
		{
			foreach (StateMachineBehaviour b in behaviours) b.OnStateExit(this, Info(), 0);
			stateName = name;
			stateClip = new AnimationClip { name = name, length = clipLength };
			stateTime = 0f;
			behaviours = stateBehaviours.ToList();
			foreach (StateMachineBehaviour b in behaviours) b.OnStateEnter(this, Info(), 0);
		}

		AnimatorStateInfo Info()
		{
			return new AnimatorStateInfo { name = stateName, length = stateClip.length, normalizedTime = stateClip.length > 0f ? stateTime / stateClip.length : 0f };
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return Info(); }
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new[] { new AnimatorClipInfo { clip = stateClip, weight = 1f } }; }

		/// <summary>
		/// Runs among the scripts' Update calls in component order, where Unity advances animators
		/// after every Update and before LateUpdate; there are no transitions, so the state stays
		/// until the host or Play changes it.
		/// </summary>
		void Update()
		{
			stateTime += Time.deltaTime * speed;
			foreach (StateMachineBehaviour b in behaviours.ToList()) b.OnStateUpdate(this, Info(), 0);
		}
	}

	public class AnimationState
	{
		public string name;
		public int layer;
		public WrapMode wrapMode;
		public float time;
		public float speed = 1f;
		public float weight;
		public bool enabled;
		public List<Transform> mixingTransforms = new List<Transform>();
		public void AddMixingTransform(Transform mix) { mixingTransforms.Add(mix); }
		public void AddMixingTransform(Transform mix, bool recursive) { mixingTransforms.Add(mix); }
	}

	/// <summary>Legacy animation: named states with layer, wrap mode and time; the last played or cross-faded state is playing.</summary>
	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>
		/// An unknown name adds a new state here, where Unity's indexer gives null.
		/// </summary>
		public AnimationState this[string clipName]
		{
			get
			{
				if (!states.TryGetValue(clipName, out AnimationState s))
					states[clipName] = s = new AnimationState { name = clipName, wrapMode = wrapMode };
				return s;
			}
		}
		public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }
		public bool IsPlaying(string clipName) { return states.TryGetValue(clipName, out AnimationState s) && s.enabled; }
		/// <summary>
		/// Always returns true, even for a name with no clip; Unity returns false when there is no
		/// such clip.
		/// </summary>
		public bool Play(string clipName) { CrossFade(clipName, 0f); return true; }
		public void CrossFade(string clipName) { CrossFade(clipName, 0.3f); }
		/// <summary>
		/// fadeLength is ignored: the target jumps to weight 1 at once and the other states on its
		/// layer stop, where Unity blends over fadeLength seconds.
		/// </summary>
		public void CrossFade(string clipName, float fadeLength)
		{
			AnimationState target = this[clipName];
			foreach (AnimationState s in states.Values)
				if (s != target && s.layer == target.layer) s.enabled = false;
			target.enabled = true;
			target.weight = 1f;
		}
		public void Stop()
		{
			foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0f; }
		}

		void Update()
		{
			// Wrap mode is ignored: time grows without end and a state stays enabled until Stop or
			// another play on its layer, where Unity stops a Once clip at its end.
			foreach (AnimationState s in states.Values.Where(s => s.enabled)) s.time += Time.deltaTime * s.speed;
		}
	}
}
