/*
 * Marks a boundary with the points of a LineRenderer and turns it into box-collider walls. When
 * _setAnglePoints is on, OnValidate places the points on an ellipse. CreateColliders deletes every
 * child, builds one wall per pair of neighbouring points, closes the loop from the last point back
 * to the first, and turns each wall toward the points' centroid. center is set only by
 * CreateColliders and is drawn as a gizmo.
 */
using UnityEngine;

public class Limit : EntityTransform
{
    [SerializeField]
    private LineRenderer _line;

    [Header("Circular")]
    [SerializeField]
    private bool _setAnglePoints;
    [SerializeField]
    private int _segments;
    [SerializeField]
    private float _xradius;
    [SerializeField]
    private float _zradius;

    private Vector3 center;

    [SerializeField]
    private float _snap = 1.0f;

    public float snap
    {
        get { return _snap; }
    }

    public LineRenderer line
    {
        get
        {
            return _line;
        }
    }

    private void OnValidate()
    {
       
        if(_setAnglePoints)
        {
            SetAnglePoints();
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(center, 0.5f);
    }

    public void CreateColliders()
    {
        // DestroyImmediate removes each child at once, so walking from the last index down keeps
        // the indices still to visit valid.
        for (int i = childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(GetChild(i).gameObject);
        }

        Vector3[] arr = GetPoints();
        // The ellipse's last point repeats its first and the walls wrap on their own, so it is left
        // out.
        if (arr.Length > 1 && arr[arr.Length - 1] == arr[0])
        {
            System.Array.Resize(ref arr, arr.Length - 1);
        }

        // Centroid of the points, e.g. (0,0,0), (2,0,0), (2,0,2) and (0,0,2) give (1,0,1).
        center = Vector3.zero;
        for (int i = 0; i < arr.Length; i++)
        {
            center += arr[i];
        }
        center /= arr.Length;

        BoxCollider collider = null;
        GameObject gameObject = null;
        int index = 0;
        for (int i = 0; i < arr.Length; i++)
        {
            gameObject = new GameObject(string.Format("LimitWall {0}", i));
            gameObject.transform.SetParent(transform);

            collider = gameObject.AddComponent<BoxCollider>();

            // index always ends up as i + 1, except for the last point, where it wraps to 0 and
            // closes the loop.
            if (i + 1 > arr.Length - 1)
            {
                index = 0;
            }
            else
            {
                index++;
            }

            float distance = Vector3.Distance(arr[index], arr[i]);
            // The wall's length runs along its local x, with a height of 1 and zero depth.
            Vector3 size = new Vector3(distance, 1.0f, 0.0f);
            collider.size = size;
            gameObject.transform.position = arr[i];
            Vector3 dir = (arr[index] - arr[i]).normalized;
            // Moves from the start point by half the length to the midpoint, e.g. from (0,0,0)
            // toward (4,0,0) the wall sits at (2,0,0).
            gameObject.transform.position += dir * (size.x * 0.5f);
            // LookAt turns local z toward the centroid. On a regular polygon that direction is
            // perpendicular to the segment, so the wall's x axis lies along it.
            gameObject.transform.LookAt(center);
        }
    }

    public Vector3[] GetPoints()
    {
        if (null == _line)
            return null;

        Vector3[] vec = new Vector3[_line.positionCount];
        for (int i = 0; i < vec.Length; i++)
        {
            vec[i] = _line.GetPosition(i);
        }
        return vec;
    }

    public void AddPoint(Vector3 value)
    {
        // Copies the current positions, appends the new point, and writes them all back after
        // growing the count.
        System.Collections.Generic.List<Vector3> list = new System.Collections.Generic.List<Vector3>(GetPoints());
        list.Add(value);
        _line.positionCount += 1;
        _line.SetPositions(list.ToArray());
    }

    public void SetAnglePoints()
    {
        float x;
        float y = 0f;
        float z;

        float angle = 20f;

        _line.positionCount = _segments + 1;

        for (int i = 0; i < (_segments + 1); i++)
        {
            x = Mathf.Sin(Mathf.Deg2Rad * angle) * _xradius;
            z = Mathf.Cos(Mathf.Deg2Rad * angle) * _zradius;

            _line.SetPosition(i, new Vector3(x, y, z));

            // With _segments 18 the step is 20°, giving points at 20°, 40° … 380°. The last point
            // falls on the first, and CreateColliders drops that repeated point.
            angle += (360f / _segments);
        }
    }
}
