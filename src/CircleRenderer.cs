/*
 * Whenever the component's values change in the editor, rewrites the LineRenderer on the same
 * GameObject as an ellipse in the XZ plane.
 */
using UnityEngine;

public class CircleRenderer : MonoBehaviour
{
    public int segments;
    public float xradius;
    public float zradius;
    LineRenderer line;

    void OnValidate()
    {
        // The line is looked up here because OnValidate is the only place that sets it.
        line = GetComponent<LineRenderer>();
        UpdateValues();
    }

    /// <summary>
    /// Lays the line out as Limit.SetAnglePoints does: segments + 1 points on the ellipse from 20°.
    /// </summary>
    public void UpdateValues()
    {
        float x;
        float y = 0f;
        float z;

        float angle = 20f;

        line.positionCount = segments + 1;

        for (int i = 0; i < (segments + 1); i++)
        {
            x = Mathf.Sin(Mathf.Deg2Rad * angle) * xradius;
            z = Mathf.Cos(Mathf.Deg2Rad * angle) * zradius;

            line.SetPosition(i, new Vector3(x, y, z));

            // With segments 4 the step is 90°, giving points at 20°, 110°, 200°, 290° and 380°.
            // The last point lands back on the first, which closes the loop.
            angle += (360f / segments);
        }
    }
}
