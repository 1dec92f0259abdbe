// Plain stand-in for the Unity engine's camera and physics: an orthographic camera turns a screen
// pixel into a ray, and rays are cast against the box colliders that are switched on. It is not Unity.
using System;
using System.Linq;

namespace UnityEngine {

	/// <summary>Projects orthographically: orthographicSize is half the screen height in world units.</summary>
	public class Camera : Behaviour {
		public float orthographicSize { get; set; } = 5;

		/// <summary>The first camera of the scene.</summary>
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(); } }

		public Ray ScreenPointToRay(Vector3 position) {
			float unitsPerPixel = 2 * orthographicSize / Screen.height;
			Vector3 offset = new Vector3((position.x - Screen.width / 2f) * unitsPerPixel, (position.y - Screen.height / 2f) * unitsPerPixel, 0);
			return new Ray(transform.position + transform.rotation * offset, transform.rotation * Vector3.forward);
		}
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider {
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = new Vector3(1, 1, 1);
	}

	public static class Physics {
		/// <summary>The nearest enabled box that the ray enters within maxDistance; a ray with no direction hits nothing.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			if (ray.direction.magnitude == 0) return false;
			float nearest = maxDistance;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled)) {
				Quaternion toLocal = Quaternion.Inverse(box.transform.rotation);
				Vector3 origin = toLocal * (ray.origin - box.transform.position) - box.center;
				Vector3 direction = toLocal * ray.direction;
				float enter = 0, exit = float.MaxValue;
				if (!slab(origin.x, direction.x, box.size.x / 2, ref enter, ref exit)
					|| !slab(origin.y, direction.y, box.size.y / 2, ref enter, ref exit)
					|| !slab(origin.z, direction.z, box.size.z / 2, ref enter, ref exit)
					|| enter > nearest) continue;
				nearest = enter;
				hitInfo = new RaycastHit { collider = box, distance = enter, point = ray.origin + ray.direction * enter };
			}
			return hitInfo.collider != null;
		}

		static bool slab(float origin, float direction, float half, ref float enter, ref float exit) {
			if (Math.Abs(direction) < 1e-7f) return Math.Abs(origin) <= half;
			float a = (-half - origin) / direction, b = (half - origin) / direction;
			enter = Math.Max(enter, Math.Min(a, b));
			exit = Math.Min(exit, Math.Max(a, b));
			return enter <= exit;
		}
	}
}
