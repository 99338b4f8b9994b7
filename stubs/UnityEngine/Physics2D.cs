// Stand-in for the Unity engine: bodies, colliders and their messages. A plain replacement written
// from the game's scripts, not the engine's physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Rigidbody2D : Component {
		public float gravityScale = 1f;
		const float MaxMove = 2f;
		// The friction of the solid a body rests on.
		const float Friction = 0.4f;
		Vector2 speed;
		Vector2 force;
		// Whether a script has set the velocity since the last physics step.
		bool driven;

		public Vector2 velocity {
			get { return speed; }
			set { speed = value; driven = true; }
		}

		/// <summary>
		/// Adds force x step / mass (1) to the velocity at the next physics step.
		/// </summary>
		public void AddForce(Vector2 f) {
			force += f;
		}

		internal void Step(float dt) {
			speed += force * dt;
			force = Vector2.zero;
			speed.y -= 9.81f * gravityScale * dt;
			// A body moves at most MaxMove in a step; a faster one is slowed to that.
			float move = (float)Math.Sqrt(speed.x * speed.x + speed.y * speed.y) * dt;
			if (move > MaxMove) {
				speed = speed * (MaxMove / move);
			}
			transform.position += (Vector3)(speed * dt);
		}

		/// <summary>
		/// Ends the step: a body resting on a solid stops falling and, unless a script has set its
		/// velocity since the last step, loses sideways speed to friction.
		/// </summary>
		internal void EndStep(bool resting, float dt) {
			if (resting) {
				speed.y = 0;
				if (!driven) {
					speed.x = Math.Sign(speed.x) * Math.Max(Math.Abs(speed.x) - Friction * 9.81f * gravityScale * dt, 0);
				}
			}
			driven = false;
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
		internal Vector2 center { get { return transform.position; } }
		internal virtual Vector2 half { get { return Vector2.zero; } }
		internal virtual float radius2 { get { return 0; } }
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		internal override float radius2 { get { return radius; } }
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 half { get { return size * 0.5f; } }
	}

	public class Collision2D {
		public GameObject gameObject { get; internal set; }
	}

	public static class Physics2D {
		const float Slop = 1e-4f;
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

		/// <summary>
		/// Whether the segment touches a collider whose object's layer is in the mask.
		/// </summary>
		public static bool Linecast(Vector2 start, Vector2 end, int layerMask) {
			return Engine.Live().Where(o => (layerMask & (1 << o.layer)) != 0)
				.SelectMany(o => o.components.OfType<Collider2D>()).Any(c => Touches(c, start, end));
		}

		static bool Touches(Collider2D c, Vector2 a, Vector2 b) {
			Vector2 d = b - a, p = c.center, h = c.half;
			if (c is CircleCollider2D) {
				float t = Math.Clamp(Dot(p - a, d) / Math.Max(Dot(d, d), 1e-9f), 0, 1);
				return Distance2(a + d * t, p) <= Sq(c.radius2) + Slop;
			}
			float t0 = 0, t1 = 1;
			float[] from = { a.x, a.y }, step = { d.x, d.y }, low = { p.x - h.x, p.y - h.y }, high = { p.x + h.x, p.y + h.y };
			for (int i = 0; i < 2; i++) {
				if (Math.Abs(step[i]) < 1e-9f) {
					if (from[i] < low[i] - Slop || from[i] > high[i] + Slop) {
						return false;
					}
					continue;
				}
				float u = (low[i] - Slop - from[i]) / step[i], v = (high[i] + Slop - from[i]) / step[i];
				t0 = Math.Max(t0, Math.Min(u, v));
				t1 = Math.Min(t1, Math.Max(u, v));
			}
			return t0 <= t1;
		}

		static bool Overlap(Collider2D a, Collider2D b) {
			Vector2 pa = a.center, pb = b.center;
			if (a is BoxCollider2D && b is BoxCollider2D) {
				return Math.Abs(pa.x - pb.x) <= a.half.x + b.half.x + Slop && Math.Abs(pa.y - pb.y) <= a.half.y + b.half.y + Slop;
			}
			if (a is BoxCollider2D) {
				(a, b) = (b, a);
				(pa, pb) = (pb, pa);
			}
			// a is a circle: its distance to the closest point of b.
			Vector2 h = b.half, closest = new Vector2(Math.Clamp(pa.x, pb.x - h.x, pb.x + h.x), Math.Clamp(pa.y, pb.y - h.y, pb.y + h.y));
			return Distance2(pa, closest) <= Sq(a.radius2 + b.radius2) + Slop;
		}

		/// <summary>
		/// Moves the bodies, lands falling solid bodies on solid colliders that have no body, and
		/// sends the trigger and collision messages.
		/// </summary>
		internal static void Step(List<GameObject> live) {
			var colliders = live.SelectMany(o => o.components.OfType<Collider2D>())
				.Select(c => (c, body: c.GetComponent<Rigidbody2D>())).ToList();
			var ground = colliders.Where(x => x.body == null && !x.c.isTrigger).Select(x => x.c).ToList();
			foreach (Rigidbody2D body in live.SelectMany(o => o.components.OfType<Rigidbody2D>())) {
				Vector2 from = body.transform.position;
				bool resting = false;
				body.Step(Time.deltaTime);
				foreach (Collider2D c in body.gameObject.components.OfType<Collider2D>().Where(c => !c.isTrigger)) {
					// A body whose centre is in the upper half of what it sinks into, or that went down
					// past its top in this step, is set on top.
					foreach (Collider2D g in ground.Where(g => body.velocity.y <= 0 && (Overlap(c, g) && c.center.y >= g.center.y || Passes(c, g, from)))) {
						Vector3 p = body.transform.position;
						body.transform.position = new Vector3(p.x, OnTop(c, g), p.z);
						resting = true;
					}
				}
				body.EndStep(resting, Time.deltaTime);
			}
			var now = new Dictionary<(GameObject, GameObject), (Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					var (a, b) = (colliders[i], colliders[j]);
					var key = (a.c.gameObject, b.c.gameObject);
					if (key.Item1 == key.Item2 || a.body == null && b.body == null || !Overlap(a.c, b.c)) {
						continue;
					}
					// Two objects make one contact, through a trigger if any of their pairs is one.
					if (!now.TryGetValue(key, out var pair) || !pair.Item1.isTrigger && !pair.Item2.isTrigger) {
						now[key] = (a.c, b.c);
					}
				}
			}
			foreach (var contact in now) {
				var (a, b) = contact.Value;
				bool trigger = a.isTrigger || b.isTrigger;
				if (!touching.Contains(contact.Key)) {
					if (trigger) {
						Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
						Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
					} else {
						Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
						Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
					}
				}
				if (trigger) {
					Engine.Send(a.gameObject, "OnTriggerStay2D", b);
					Engine.Send(b.gameObject, "OnTriggerStay2D", a);
				}
			}
			touching = new HashSet<(GameObject, GameObject)>(now.Keys);
		}

		// The height of c's centre when it stands on g.
		static float OnTop(Collider2D c, Collider2D g) {
			return g.center.y + g.half.y + g.radius2 + c.half.y + c.radius2;
		}

		// Whether c, whose body stood at from before this step, went down past g's top.
		static bool Passes(Collider2D c, Collider2D g, Vector2 from) {
			float top = OnTop(c, g);
			return from.y >= top - Slop && c.center.y < top && Math.Abs(c.center.x - g.center.x) <= g.half.x + g.radius2 + c.half.x + c.radius2;
		}

		static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }
		static float Distance2(Vector2 a, Vector2 b) { return Dot(a - b, a - b); }
		static float Sq(float f) { return f * f; }
	}
}
