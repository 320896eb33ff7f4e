// Stand-in of the engine's physics: rays against boxes, and a character that walks on a flat floor at
// y = 0 and enters trigger boxes; a plain replacement written from the scripts' calls, not the engine.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 extents = new Vector3(0.5f, 0.5f, 0.5f);

        /// <summary>
        /// An offset from the box's centre in box units: inside the box each part lies in -1..1.
        /// </summary>
        internal Vector3 Unit(Vector3 offset)
        {
            var local = Quaternion.Inverse(transform.rotation) * offset;
            var scale = transform.localScale;
            return new Vector3(local.x / (extents.x * scale.x), local.y / (extents.y * scale.y), local.z / (extents.z * scale.z));
        }

        internal bool Holds(Vector3 point)
        {
            var unit = Unit(point - transform.position);
            return Mathf.Abs(unit.x) <= 1 && Mathf.Abs(unit.y) <= 1 && Mathf.Abs(unit.z) <= 1;
        }
    }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion)
        {
            var before = transform.position;
            var after = before + motion;
            after.y = Mathf.Max(0, after.y);
            transform.position = after;
            foreach (BoxCollider box in Object.FindSceneObjectsOfType(typeof(BoxCollider)))
            {
                if (box.isTrigger && box.Holds(after) && !box.Holds(before))
                    Player.Send(box.gameObject, "OnTriggerEnter", this);
            }
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest box that the ray enters at t > 0, whatever its length.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            var nearest = float.PositiveInfinity;
            foreach (BoxCollider box in Object.FindSceneObjectsOfType(typeof(BoxCollider)))
            {
                var o = box.Unit(origin - box.transform.position);
                var d = box.Unit(direction);
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                if (Slab(o.x, d.x, ref enter, ref exit) && Slab(o.y, d.y, ref enter, ref exit) && Slab(o.z, d.z, ref enter, ref exit)
                    && enter > 0 && enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }

        static bool Slab(float origin, float direction, ref float enter, ref float exit)
        {
            if (direction == 0)
                return Mathf.Abs(origin) <= 1;
            var t1 = (-1 - origin) / direction;
            var t2 = (1 - origin) / direction;
            enter = Mathf.Max(enter, Mathf.Min(t1, t2));
            exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            return true;
        }
    }
}
