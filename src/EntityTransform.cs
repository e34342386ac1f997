using UnityEngine;

// wraps the transform class and defines functions related to the tranform
// USAGE: Inherit from this instead of transform class, since that derived the MonoBehavior class already
public class EntityTransform : EntityGameObject
{
    //these take Vector2's and Vector3s and change the Entity's position
    public Vector2 position2D
    {
        // Dropping to Vector2 discards z; setting it writes z as 0.
        get { return transform.position; }
        set { transform.position = value; }
    }
    public Vector3 position
    {
        get { return transform.position; }
        set { transform.position = value; }
    }
    public float SqrMagnitude(Vector3 to)
    {
        return (to - position).sqrMagnitude;
    }
    public bool SqrMagGreater(Vector3 to, float distance)
    {
        // Compares squared values to avoid a square root, e.g. distance 3 is checked against 9.
        return SqrMagnitude(to) > distance * distance;
    }
    public bool SqrMagLess(Vector3 to, float distance)
    {
        return SqrMagnitude(to) < distance * distance;
    }
    public void Lerp(Vector3 to, float speed)
    {
        // Moves a frame-scaled fraction of the remaining gap, so it slows near the target and
        // never quite arrives.
        position = Vector3.Lerp(position, to, Time.deltaTime * speed);
    }
    public void Move(Vector3 to, float speed)
    {
        // Moves at most speed units per second and stops exactly on the target.
        position = Vector3.MoveTowards(position, to, Time.deltaTime * speed);
    }


    //these actually control rotation
    public Vector3 eulerAngles
    {
        get { return transform.eulerAngles; }
        set { transform.eulerAngles = value; }
    }

    public Quaternion rotation
    {
        get { return transform.rotation; }
        set { transform.rotation = value; }
    }

    public void Slerp(Vector3 target, float speed)
    {
        Vector3 direction = (target - position).normalized;
        // A target at this position gives a zero vector, which LookRotation cannot use.
        if (direction.sqrMagnitude == 0) return;

        // cacluate rotation from the direction
        Quaternion rotation = Quaternion.LookRotation(direction, Vector3.up);

        // slerp the rotation
        this.rotation = Quaternion.Slerp(this.rotation, rotation, Time.deltaTime * speed);
    }


    //resizes the entity
    public Vector2 localScale2D
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }
    public Vector3 localScale
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }


    //access to the Entity's child transforms
    public int childCount
    {
        get { return transform.childCount; }
    }
    public Transform GetChild(int i)
    {
        return transform.GetChild(i);
    }
    public T GetChild<T>(int i)
    {
        // Returns the component on the i-th child; out-of-range indices throw from GetChild.
        return transform.GetChild(i).GetComponent<T>();
    }
}
