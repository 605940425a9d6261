/*
 * Adds Transform shortcuts to the GameObject wrapper: position, rotation and scale in 3D and 2D,
 * squared-distance tests, turning toward a point, and child access.
 */
using UnityEngine;

public class EntityTransform : EntityGameObject
{
    /// <summary>
    /// Getting drops z, and setting from a Vector2 puts z at 0.
    /// </summary>
    public Vector2 position2D { get { return transform.position; } set { transform.position = value; } }
    public Vector3 position { get { return transform.position; } set { transform.position = value; } }

    public float SqrMagnitude(Vector3 to)
    {
        return (to - position).sqrMagnitude;
    }

    public bool SqrMagGreater(Vector3 to, float distance)
    {
        // Squares both sides to avoid a square root: a distance of 3 is compared against 9.
        return ( SqrMagnitude(to) > distance*distance );
    }

    public bool SqrMagLess(Vector3 to, float distance)
    {
        return ( SqrMagnitude(to) < distance*distance );
    }

    public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

    public void Slerp(Vector3 target, float speed)
    {
        Vector3 dir = (target - position).normalized;

        // A target at the entity's own position normalizes to zero, which LookRotation can't turn
        // toward.
        if (dir.sqrMagnitude == 0)
            return;

        Quaternion rot = Quaternion.LookRotation(dir, Vector3.up);

        // The step fraction is deltaTime times speed, and Slerp clamps it at 1.
        rotation = Quaternion.Slerp(rotation, rot, Time.deltaTime * speed);
    }

    public Vector2 localScale2D { get { return transform.localScale; } set { transform.localScale = value; } }
    public Vector3 localScale { get { return transform.localScale; } set { transform.localScale = value; } }

    public int childCount { get { return transform.childCount; } }

    public Transform GetChild(int i)
    {
        return transform.GetChild(i);
    }
}
