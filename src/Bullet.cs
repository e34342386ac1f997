/*
 * Particle hits on objects that carry an Entity deal the serialized force as damage; other objects
 * are ignored.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    [SerializeField]
    protected float _force = default;

    private void OnParticleCollision(GameObject other)
    {
        Entity target = other.GetComponent<Entity>();

        if (null == target)
        {
            return;
        }

        target.Hit(_force);
    }
}
