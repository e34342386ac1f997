using UnityEngine;

public class CircleRenderer : MonoBehaviour
{
    public int segments;
    public float xradius;
    public float zradius;
    LineRenderer line;

    void OnValidate()
    {
    }

    public void UpdateValues()
    {
    }
}
