/*
 * Spins the object about a random axis at 10 to 20 degrees per second, and picks a new axis and
 * speed after a random wait of 2 to 12 seconds.
 */
using UnityEngine;

public class BackgroundObject : MonoBehaviour
{
    private float timer;
    private float rotationSpeed;
    private float minRotationTime = 2.0f, maxRotationTime = 12.0f;
    private float minRotationSpeed = 10.0f, maxRotationSpeed = 20.0f;
    private Vector3 rotationTarget;

    private void Start() {
        // Because the timer starts at zero, the first Update immediately draws a new axis and
        // speed and starts the first wait.
        timer = 0.0f;
        SetRotation();
    }

    private void Update() {
        // The clamp at zero makes the exact comparison below reliable.
        timer = Mathf.Max(0.0f, timer - Time.deltaTime);
        if (timer == 0.0f)
        {
            SetTimer();
            SetRotation();
        }
        transform.Rotate(rotationTarget, Time.deltaTime * rotationSpeed);
    }

    private void SetTimer()
    {
        timer = Random.Range(minRotationTime, maxRotationTime);
    }

    private void SetRotation()
    {
        rotationSpeed = Random.Range(minRotationSpeed, maxRotationSpeed);
        rotationTarget = Random.insideUnitSphere;
    }
}
