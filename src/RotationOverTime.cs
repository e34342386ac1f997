/*
 * Adds direction, scaled to unit length, times speed degrees per second to the object's world
 * Euler angles each frame. A zero direction normalizes to zero, so the object does not turn.
 */
using UnityEngine;

public class RotationOverTime : MonoBehaviour
{
    [SerializeField]
    private float speed;
    [SerializeField]
    private Vector3 direction;

    private void Update()
    {
        transform.eulerAngles += direction.normalized * speed * Time.deltaTime;
    }
}
