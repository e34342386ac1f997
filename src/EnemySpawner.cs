/*
 * Gives random spawn points within radius of this object on the ground plane; when the object is
 * selected, a gizmo shows the sphere they come from.
 */
using UnityEngine;

public class EnemySpawner : EntityTransform
{
    [SerializeField]
    private float radius = 5f;

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(position, radius);
    }

    public Vector3 GetSpawnPosition()
    {
        Vector3 random = UnityEngine.Random.insideUnitSphere * radius;
        // Flattening y puts more points near the centre than near the rim, rather than spreading
        // them evenly over the disc.
        random.y = 0f;

        return transform.position + random;
    }
}
