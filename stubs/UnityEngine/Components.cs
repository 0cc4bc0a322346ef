// Engine stand-in: the built-in components that the scripts use. Nothing is drawn or heard: what a
// device would play becomes one printed line.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	[Flags]
	public enum RigidbodyConstraints {
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
		public bool detectCollisions = true;
		public RigidbodyConstraints constraints;
	}

	public class Collider : Behaviour {
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// Here bounds is an axis-aligned box around the position plus center, ignoring the
		/// transform's rotation and scale, whereas Unity's world bounds grow with both.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position + center, size); } }
	}

	public class CapsuleCollider : Collider {
		public float radius = 0.5f;
		public float height = 2;
		/// <summary>
		/// This capsule always stands along y, and scale is ignored, unlike Unity, where a capsule
		/// can also lie along x or z.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.position + center, new Vector3(radius * 2, height, radius * 2)); } }
	}

	public class Collision {
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
		public Collision(GameObject other) { gameObject = other; }
	}

	public struct RaycastHit {
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity) {
			return Raycast(origin, direction, out RaycastHit hit, maxDistance);
		}

		// The nearest active collider whose bounds the ray passes through, leaving out any the ray starts in.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = Mathf.Infinity) {
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Host.colliders()) {
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue;
				float t = enter_distance(origin, d, b);
				if (t >= 0 && t <= best) {
					best = t;
					hit = new RaycastHit { collider = c };
				}
			}
			return hit.collider != null;
		}

		static float enter_distance(Vector3 o, Vector3 d, Bounds b) {
			float near = 0, far = float.MaxValue;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { b.min.x, b.min.y, b.min.z }, maxs = { b.max.x, b.max.y, b.max.z };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(ds[i]) < 1e-8f) {
					if (os[i] < mins[i] || os[i] > maxs[i]) return -1;
					continue;
				}
				float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return -1;
			}
			return near;
		}
	}

	public static class LayerMask {
		static readonly string[] builtin = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer(string name) {
			int i = Array.IndexOf(builtin, name);
			return string.IsNullOrEmpty(name) ? -1 : i;
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public float aspect = 16f / 9f;
		public float[] layerCullDistances = new float[32];

		// The enabled camera of an active object tagged MainCamera.
		public static Camera main {
			get {
				return Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		// A plain perspective: (0,0) bottom left, (1,1) top right, z the depth in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 p) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			// A point at or behind the camera gives (-1, -1, depth) here, whereas Unity still
			// projects it, mirrored, with a negative z.
			if (local.z <= 1e-4f) return new Vector3(-1, -1, local.z);
			float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * local.z;
			return new Vector3(0.5f + local.x / (h * aspect) / 2, 0.5f + local.y / h / 2, local.z);
		}
	}

	public class AudioListener : Behaviour { }

	public class AudioClip : Object {
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public void Play() { Host.print("sound: " + clip); }
		public void Stop() { Host.print("sound stopped: " + clip); }
		public void PlayOneShot(AudioClip c) { Host.print("sound: " + c); }
	}

	public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

	// Parameters only: there are no clips to play.
	public class Animator : Behaviour {
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		public AnimatorUpdateMode updateMode;
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		// A trigger stays set, as no clip consumes it.
		public void SetTrigger(string name) { parameters[name] = true; }
		internal override void copied() {
			base.copied();
			parameters = new Dictionary<string, object>(parameters);
		}
	}

	public class Renderer : Component { }

	public class Sprite : Object {
		public Sprite(string name) { this.name = name; }
	}

	public struct Touch {
		public Vector2 position;
		public int fingerId;
	}

	public static class Graphics {
		/// <summary>
		/// This stays Tier3 until assigned, whereas in Unity the tier comes from the device's
		/// hardware.
		/// </summary>
		public static Rendering.GraphicsTier activeTier = Rendering.GraphicsTier.Tier3;
	}
}

namespace UnityEngine.Rendering {
	public enum GraphicsTier { Tier1, Tier2, Tier3 }
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}
}
