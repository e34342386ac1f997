/*
 * Randomizes an object's scale and rotation and keeps its Rigidbody tumbling. SetTorque adds a
 * random torque and picks a random delay; UpdateTorque, which the owner calls each frame, counts
 * that delay down and applies a new torque once it reaches zero.
 */
using UnityEngine;

public class RandomTransform : MonoBehaviour
{
    [Header("Random (Scale)")]
    public float _minRandScale;
    public float _maxRandScale;
    [Header("Random (Rotation)")]
    public float _minRandRotation;
    public float _maxRandRotation;
    [Header("Random (Torque)")]
    [SerializeField] private Rigidbody _rigidbody;
    public float _minRandTorqueTime;
    public float _maxRandTorqueTime;
    public float _minRandTorque;
    public float _maxRandTorque;
    private float randTorqueTimer;


    public Rigidbody rbody { get { return _rigidbody; } }
    public void PushStop()
    {
        _rigidbody.velocity = Vector3.zero;
    }
    public void Push(Vector3 value)
    {
        _rigidbody.AddForce(value, ForceMode.Impulse);
    }

    public void SetRandSize(float min, float max)
    {
        transform.localScale = GetRandSize(min, max);
    }
    public void SetRandSize()
    {
        transform.localScale = GetRandSize(_minRandScale, _maxRandScale);
    }
    public Vector3 GetRandSize(float min, float max)
    {
        Vector3 s = Vector3.zero;
        // Each axis is drawn separately, so scale is not uniform: with a range of 1 to 2, a result
        // such as (1.3, 1.9, 1.1) is possible.
        s.x = Random.Range(min, max);
        s.y = Random.Range(min, max);
        s.z = Random.Range(min, max);
        return s;
    }
    public void SetRandRotation(float min, float max)
    {
        transform.localEulerAngles = GetRandRotation(min, max);
    }
    public void SetRandRotation()
    {
        transform.localEulerAngles = GetRandRotation(_minRandRotation, _maxRandRotation);
    }

    public Vector3 GetRandRotation(float min, float max)
    {
        Vector3 s = Vector3.zero;
        s.x = Random.Range(0, 360);
        s.y = Random.Range(0, 360);
        s.z = Random.Range(0, 360);
        return s;
    }

    public void UpdateTorque()
    {
        // The zero check comes before the countdown, so the new torque is applied one call after
        // the timer reaches zero.
        if( randTorqueTimer == 0.0f )
        {
            SetTorque();
        }else {
            randTorqueTimer = Mathf.Max(0.0f, randTorqueTimer - Time.deltaTime);
        }
    }

    public void SetTorque()
    {
        // insideUnitSphere gives a random direction with a length up to 1, so the torque's size
        // ends up between 0 and _maxRandTorque.
        Vector3 v = Random.insideUnitSphere * Random.Range(_minRandTorque,_maxRandTorque);
        _rigidbody.AddTorque(v);
        randTorqueTimer = Random.Range(_minRandTorqueTime, _maxRandTorqueTime);
    }
}
