// Stand-in for Unity's 2D physics (UnityEngine.Collider2D, CircleCollider2D, Rigidbody2D,
// Collision2D, Physics2D): circles only, the contacts of ../shared/design.md, no solver.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal virtual float reach => 0;

		// The nearest body on this object or a parent.
		internal Rigidbody2D body
		{
			get
			{
				for (Transform part = transform; part != null; part = part.parent)
					if (part.GetComponent<Rigidbody2D>() != null)
						return part.GetComponent<Rigidbody2D>();
				return null;
			}
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override float reach => radius * System.Math.Max(System.Math.Abs(transform.lossyScale.x), System.Math.Abs(transform.lossyScale.y));
	}

	public class Rigidbody2D : Component
	{
		internal Vector2 velocity;

		/// <summary>
		/// This stub has no mass and adds force times Time.deltaTime to the velocity at once, while
		/// Unity divides the force by the body's mass and applies it over the next physics step.
		/// </summary>
		public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;
	}

	public class Collision2D
	{
		internal Collision2D(GameObject other) { gameObject = other; }

		public GameObject gameObject { get; }
	}

	public static class Physics2D
	{
		internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static List<Collider2D> Colliders() => Engine.Live().SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

		static bool Overlap(Vector2 a, float reachA, Vector2 b, float reachB) => Vector2.Distance(a, b) <= reachA + reachB;

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
			Colliders().Where(c => Overlap(point, radius, c.transform.position, c.reach)).ToArray();

		// Moves the bodies, then sends the messages of contacts that begin and of trigger contacts that end.
		internal static void Step()
		{
			foreach (Rigidbody2D body in Engine.Live().SelectMany(o => o.components.OfType<Rigidbody2D>()))
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			List<Collider2D> colliders = Colliders();
			var bodies = colliders.ToDictionary(c => c, c => c.body);
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if ((bodies[a] != null || bodies[b] != null) && bodies[a] != bodies[b] && Overlap(a.transform.position, a.reach, b.transform.position, b.reach))
						now.Add((a, b));
				}
			foreach ((Collider2D a, Collider2D b) in now.Where(pair => !touching.Contains(pair)).ToList())
			{
				if (a.isTrigger || b.isTrigger)
				{
					Tell(a, "OnTriggerEnter2D", b);
					Tell(b, "OnTriggerEnter2D", a);
				}
				else
				{
					Tell(a, "OnCollisionEnter2D", new Collision2D(b.gameObject));
					Tell(b, "OnCollisionEnter2D", new Collision2D(a.gameObject));
				}
			}
			// Only trigger contacts get an exit message here, while Unity also sends
			// OnCollisionExit2D when a solid contact ends. The stub never sends the Stay messages
			// that Unity sends each step while a contact lasts.
			foreach ((Collider2D a, Collider2D b) in touching.Where(pair => !now.Contains(pair)).ToList())
				if (a.isTrigger || b.isTrigger)
				{
					Tell(a, "OnTriggerExit2D", b);
					Tell(b, "OnTriggerExit2D", a);
				}
			touching = now;
		}

		// A message goes to the collider's object and, where different, to its body's object, while the
		// collider's object is in play.
		static void Tell(Collider2D collider, string message, object other)
		{
			if (collider.gameObject.destroyed || !collider.gameObject.activeInHierarchy)
				return;
			var receivers = new List<GameObject> { collider.gameObject };
			Rigidbody2D body = collider.body;
			if (body != null && body.gameObject != collider.gameObject)
				receivers.Add(body.gameObject);
			foreach (GameObject receiver in receivers)
				foreach (MonoBehaviour behaviour in receiver.components.OfType<MonoBehaviour>().ToList())
					Engine.Send(behaviour, message, other);
		}
	}
}
