// Stand-in for Unity's physics: plain spheres (radius half their x scale) that fall, rest on the
// object named Floor (kept within its width) or on each other, and report their contacts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		/// <summary>
		/// Step never reads mass, so overlap and velocity are split evenly between two awake
		/// bodies. Unity weighs its collision response by mass.
		/// </summary>
		public float mass = 1f;
		public Vector3 velocity;
		bool sleeping;
		/// <summary>
		/// Sleeping bodies are never moved or woken by Step, even when another body strikes them.
		/// Unity wakes a sleeping Rigidbody when something collides with it.
		/// </summary>
		public void Sleep () { sleeping = true; velocity = Vector3.zero; }
		public void WakeUp () { sleeping = false; }
		public bool IsSleeping () { return sleeping; }
		internal float radius { get { return Mathf.Abs (transform.lossyScale.x) / 2f; } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		/// <summary>
		/// This stub stores the other object's Transform here, typed as Component. Unity gives the
		/// other Collider.
		/// </summary>
		public Component collider;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		const float GRAVITY = 9.81f;
		static HashSet<(Component, Component)> touching = new HashSet<(Component, Component)> ();

		internal static void Step (float dt)
		{
			if (dt <= 0) return;
			List<Rigidbody> bodies = Engine.Active<Rigidbody> ().Where (b => !b.destroyed).ToList ();
			GameObject floor = GameObject.Find ("Floor");
			var before = bodies.ToDictionary (b => b, b => b.velocity);
			foreach (Rigidbody b in bodies.Where (b => !b.IsSleeping ()))
			{
				b.velocity += new Vector3 (0, -GRAVITY * dt, 0);
				b.transform.position += b.velocity * dt;
			}
			var now = new HashSet<(Component, Component)> ();
			var events = new List<(Component, Component, Vector3, Vector3)> ();
			for (int iter = 0; iter < 4; iter++)
			{
				for (int i = 0; i < bodies.Count; i++)
				{
					Rigidbody a = bodies [i];
					for (int j = i + 1; j < bodies.Count; j++)
					{
						Rigidbody b = bodies [j];
						Vector3 d = a.transform.position - b.transform.position;
						d.z = 0;
						float dist = d.magnitude, r = a.radius + b.radius;
						if (dist > r + 0.01f) continue;
						Vector3 n = dist > 1e-4f ? d / dist : new Vector3 (0, 1, 0);
						if (iter == 0 && now.Add ((a, b))) events.Add ((a, b, a.transform.position - n * a.radius, before [a] - before [b]));
						float wa = a.IsSleeping () ? 0 : 1, wb = b.IsSleeping () ? 0 : 1;
						if (wa + wb == 0 || dist >= r) continue;
						a.transform.position += n * ((r - dist) * wa / (wa + wb));
						b.transform.position -= n * ((r - dist) * wb / (wa + wb));
						float vn = Vector3.Dot (a.velocity - b.velocity, n);
						if (vn < 0)
						{
							a.velocity -= n * (vn * wa / (wa + wb));
							b.velocity += n * (vn * wb / (wa + wb));
						}
					}
					if (floor == null || a.IsSleeping ()) continue;
					Vector3 p = a.transform.position, f = floor.transform.position;
					float half = floor.transform.lossyScale.x / 2f, rad = a.radius;
					if (p.y - rad <= f.y + 0.01f)
					{
						if (iter == 0 && now.Add ((a, floor.transform))) events.Add ((a, floor.transform, new Vector3 (p.x, f.y, p.z), before [a]));
						if (p.y - rad < f.y) { p.y = f.y + rad; a.velocity = new Vector3 (a.velocity.x * 0.9f, Mathf.Max (a.velocity.y, 0), 0); }
					}
					if (p.x - rad < f.x - half) { p.x = f.x - half + rad; a.velocity.x = 0; }
					if (p.x + rad > f.x + half) { p.x = f.x + half - rad; a.velocity.x = 0; }
					a.transform.position = p;
				}
			}
			foreach (var (a, b, point, rel) in events)
			{
				string m = touching.Contains ((a, b)) ? "OnCollisionStay" : "OnCollisionEnter";
				Deliver (a, b, point, rel, m);
				Deliver (b, a, point, rel * -1f, m);
			}
			touching = now;
		}

		static void Deliver (Component self, Component other, Vector3 point, Vector3 rel, string method)
		{
			if (self.destroyed || other.destroyed) return;
			var c = new Collision { collider = other.transform, relativeVelocity = rel, contacts = new[] { new ContactPoint { point = point } } };
			foreach (Component m in self.gameObject.components.ToList ()) Engine.Send (m, method, c);
		}
	}
}
