// Stands in for the Unity engine's physics and cameras: 3D box colliders hit by Physics.Raycast,
// 2D box colliders whose overlaps all count as trigger contacts (OnTriggerEnter2D/
// OnTriggerExit2D, once per frame), 2D rigidbodies as markers, and orthographic cameras mapping
// screen, viewport and world.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Every query walks Engine's roots at call time and skips inactive objects.
	/// </summary>
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public abstract class Collider : Component
	{
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				var s = Vector3.Scale(transform.lossyScale, size);
				// The size is scaled but not rotated, so a rotated box stays axis-aligned here,
				// whereas Unity's box collider follows the rotation.
				return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class Rigidbody2D : Component { }

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = default;
			float nearest = float.PositiveInfinity;
			foreach (var c in Engine.roots.ToArray().SelectMany(r => r.GetComponentsInChildren<Collider>()))
				if (Hit(ray, c.bounds, out float d) && d <= nearest)
				{
					nearest = d;
					hit = new RaycastHit { collider = c, distance = d };
				}
			return hit.collider != null;
		}

		static bool Hit(Ray r, Bounds b, out float dist)
		{
			float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
			float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
			// near starts at 0, so a ray that starts inside a box hits it at distance 0, whereas
			// Unity's Raycast does not detect colliders that contain the origin.
			float near = 0, far = float.MaxValue;
			dist = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			dist = near;
			return true;
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
		internal abstract Vector2 half { get; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Vector2 half => new Vector2(Math.Abs(size.x * transform.lossyScale.x) / 2, Math.Abs(size.y * transform.lossyScale.y) / 2);
	}

	public static class Physics2D
	{
		internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		internal static void Contacts()
		{
			var cols = Engine.roots.ToArray().SelectMany(r => r.GetComponentsInChildren<Collider2D>()).Where(c => c.enabled).OrderBy(c => c.id)
				.Select(c => (c, at: (Vector2)c.transform.position, c.half)).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					var (a, b) = (cols[i], cols[j]);
					if (Math.Abs(a.at.x - b.at.x) <= a.half.x + b.half.x && Math.Abs(a.at.y - b.at.y) <= a.half.y + b.half.y) now.Add((a.c, b.c));
				}
			var old = contacts;
			contacts = now;
			foreach (var p in now.Where(p => !old.Contains(p))) Notify(p, "OnTriggerEnter2D");
			foreach (var p in old.Where(p => !now.Contains(p))) Notify(p, "OnTriggerExit2D");
		}

		static void Notify((Collider2D a, Collider2D b) p, string message)
		{
			Tell(p.a, p.b, message);
			Tell(p.b, p.a, message);
		}

		/// <summary>
		/// No Rigidbody2D is needed for trigger messages here, unlike Unity, which sends them only
		/// when one of the pair has a Rigidbody2D.
		/// </summary>
		static void Tell(Collider2D self, Collider2D other, string message)
		{
			if (self.destroyed) return;
			var targets = new List<GameObject> { self.gameObject };
			var body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
			Engine.Send(targets, message, other, SendMessageOptions.DontRequireReceiver);
		}
	}

	public enum CameraClearFlags { Skybox, Depth }

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags;
		public bool orthographic = true;
		public float orthographicSize = 5, nearClipPlane = 0.3f, farClipPlane = 1000;
		public RenderTexture targetTexture;

		int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
		int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
		public float aspect => (float)pixelWidth / pixelHeight;

		public Vector3 ViewportToWorldPoint(Vector3 v) =>
			transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2 * orthographicSize * aspect, (v.y - 0.5f) * 2 * orthographicSize, v.z);

		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			var p = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			return new Vector3(p.x / (2 * orthographicSize * aspect) + 0.5f, p.y / (2 * orthographicSize) + 0.5f, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));

		public Ray ScreenPointToRay(Vector3 s) =>
			new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane)), transform.rotation * Vector3.forward);
	}
}
