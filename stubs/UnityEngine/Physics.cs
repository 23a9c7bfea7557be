// Stand-in for Unity's 2D physics: bodies, boxes, the queries that the scripts make, and a plain physics step.
namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic, Kinematic, Static
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    // Centred on its object.
    public class BoxCollider2D : Collider2D
    {
        /// <summary>
        /// The size is used as is: the transform's scale and rotation don't change the box. Unity
        /// scales and turns a collider with its transform.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public Transform transform;

        public static implicit operator bool(RaycastHit2D hit) => hit.transform != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        static List<BoxCollider2D> Colliders() => Host.Live().OfType<BoxCollider2D>().Where(c => c.enabled).ToList();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Colliders().FirstOrDefault(c =>
            {
                Vector2 centre = c.transform.position, half = c.size * 0.5f;
                Vector2 nearest = new Vector2(Mathf.Clamp(point.x, centre.x - half.x, centre.x + half.x), Mathf.Clamp(point.y, centre.y - half.y, centre.y + half.y));
                return (layerMask & 1 << c.gameObject.layer) != 0 && Vector2.Distance(point, nearest) <= radius;
            });
        }

        // The nearest box along the ray, leaving out the one it starts inside; with no direction, the box under origin.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            RaycastHit2D hit = default;
            float nearest = distance, length = direction.magnitude;
            foreach (BoxCollider2D c in Colliders())
            {
                Vector2 centre = c.transform.position, half = c.size * 0.5f;
                bool inside = Math.Abs(origin.x - centre.x) < half.x && Math.Abs(origin.y - centre.y) < half.y;
                // Unity, with queriesStartInColliders on by default, would report the box the ray
                // starts in.
                if (length == 0 || inside)
                {
                    if (length == 0 && inside)
                    {
                        return new RaycastHit2D { transform = c.transform };
                    }
                    continue;
                }
                float enter = 0, exit = nearest;
                float[] from = { origin.x, origin.y }, step = { direction.x / length, direction.y / length }, low = { centre.x - half.x, centre.y - half.y }, high = { centre.x + half.x, centre.y + half.y };
                for (int axis = 0; axis < 2; axis++)
                {
                    if (step[axis] != 0)
                    {
                        float t1 = (low[axis] - from[axis]) / step[axis], t2 = (high[axis] - from[axis]) / step[axis];
                        enter = Math.Max(enter, Math.Min(t1, t2));
                        exit = Math.Min(exit, Math.Max(t1, t2));
                    }
                    else if (from[axis] < low[axis] || from[axis] > high[axis])
                    {
                        exit = -1;
                    }
                }
                if (enter <= exit)
                {
                    nearest = enter;
                    hit.transform = c.transform;
                }
            }
            return hit;
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b, out float overlapX, out float overlapY)
        {
            Vector2 pa = a.transform.position, pb = b.transform.position;
            overlapX = (a.size.x + b.size.x) / 2 - Math.Abs(pa.x - pb.x);
            overlapY = (a.size.y + b.size.y) / 2 - Math.Abs(pa.y - pb.y);
            return overlapX > 0 && overlapY > 0;
        }

        // Gravity and velocity move the bodies; a dynamic body's box leaves the solid boxes it entered along the
        // shallower axis; boxes that begin to overlap a trigger are told so.
        internal static void Step()
        {
            List<BoxCollider2D> colliders = Colliders();
            List<Rigidbody2D> bodies = Host.Live().OfType<Rigidbody2D>().ToList();
            foreach (Rigidbody2D body in bodies.Where(b => b.bodyType != RigidbodyType2D.Static))
            {
                if (body.bodyType == RigidbodyType2D.Dynamic)
                {
                    body.velocity += gravity * Time.deltaTime;
                }
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            foreach (Rigidbody2D body in bodies.Where(b => b.bodyType == RigidbodyType2D.Dynamic))
            {
                BoxCollider2D own = colliders.FirstOrDefault(c => c.gameObject == body.gameObject && !c.isTrigger);
                foreach (BoxCollider2D other in colliders.Where(c => own != null && c != own && !c.isTrigger && c.transform.parent != body.transform))
                {
                    if (Overlap(own, other, out float overlapX, out float overlapY))
                    {
                        Vector2 away = body.transform.position - other.transform.position;
                        if (overlapX < overlapY)
                        {
                            body.transform.position += new Vector3(Math.Sign(away.x) * overlapX, 0, 0);
                            body.velocity.x = 0;
                        }
                        else
                        {
                            body.transform.position += new Vector3(0, Math.Sign(away.y) * overlapY, 0);
                            body.velocity.y = 0;
                        }
                    }
                }
            }
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    // Only OnTriggerEnter2D is sent, even when neither object has a Rigidbody2D.
                    // Unity needs a body on one side and also sends OnTriggerStay2D,
                    // OnTriggerExit2D and the collision messages.
                    if ((a.isTrigger || b.isTrigger) && Overlap(a, b, out _, out _) && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        Host.Send(a.gameObject, "OnTriggerEnter2D", b);
                        Host.Send(b.gameObject, "OnTriggerEnter2D", a);
                    }
                }
            }
            touching = now;
        }
    }
}
