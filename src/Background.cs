/*
 * Builds a 3D grid of copies of _original under this transform when the object wakes, then keeps
 * shifting the scene's ambient light and the emission of _sharedMaterial through hues. Awake
 * places each copy with GetPosition, scales it evenly by _scale and gives it a random rotation,
 * and OnDrawGizmos draws boxes at the same grid offsets. Start reads the current ambient hue and
 * picks a random target hue. Update moves toward that target and picks a new one each time it
 * arrives.
 */
using UnityEngine;

public class Background : EntityTransform
{
    [Header("Main")]
    [SerializeField]
    private float _speed;
    [SerializeField]
    private float _scale;
    [SerializeField]
    private GameObject _original;
    [SerializeField]
    private Material _sharedMaterial;
    [SerializeField]
    private Vector3 _size;
    [SerializeField]
    private Vector3 _spacing;

    /// <summary>
    /// Hue moves at most colorSpeed per second, so crossing the whole 0–1 hue range takes 10
    /// seconds.
    /// </summary>
    private float targetColorH, colorH, colorSpeed = 0.1f;

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        // Each axis loops over every integer index below the size component, so a size of 2.5
        // still gives three cells (0, 1, 2).
        for (int x = 0;x < _size.x;x++)
        {
            for (int y = 0; y < _size.y; y++)
            {
                for (int z = 0; z < _size.z; z++)
                {
                    Gizmos.DrawWireCube(GetPosition(x, y, z) + position, Vector3.one * _scale);
                }
            }
        }
    }

    private void Awake()
    {
        Create();
    }

    private void Start()
    {
        float s, v;
        // Only the hue is kept, because UpdateColor always writes fixed saturation and value.
        Color.RGBToHSV(RenderSettings.ambientLight, out colorH, out s, out v);
        SetColor();
    }

    private void Update()
    {
        UpdateColor();
    }

    private void UpdateColor()
    {
        // MoveTowards returns the target exactly once it is within one step, which is what lets
        // the equality check below succeed.
        colorH = Mathf.MoveTowards(colorH, targetColorH, Time.deltaTime * colorSpeed);
        RenderSettings.ambientLight = Color.HSVToRGB(colorH, 0.5f, 1.0f);
        // Every renderer that uses this material shows the new emission colour, because the change
        // is made on the material itself.
        _sharedMaterial.SetColor("_EmissionColor", Color.HSVToRGB(colorH, 1.0f, 0.5f));
        if (colorH == targetColorH)
        {
            SetColor();
        }
    }

    private void SetColor()
    {
        targetColorH = Random.Range(0.0f, 1.0f);
    }

    private void Create()
    {
        GameObject gameObject = null;
        for (int x = 0; x < _size.x; x++)
        {
            for (int y = 0; y < _size.y; y++)
            {
                for (int z = 0; z < _size.z; z++)
                {
                    gameObject = Instantiate(_original, transform);
                    gameObject.transform.localPosition = GetPosition(x, y, z);
                    gameObject.transform.localScale = GetSize();
                    gameObject.transform.localEulerAngles = GetRotation();
                }
            }
        }
    }

    private Vector3 GetPosition(float x, float y, float z)
    {
        // Grid index times spacing per axis, e.g. index (2, 0, 1) with spacing (3, 3, 3) gives
        // local offset (6, 0, 3).
        return new Vector3(x * _spacing.x, y * _spacing.y, z * _spacing.z);
    }

    private Vector3 GetSize()
    {
        return new Vector3(_scale, _scale, _scale);
    }

    private Vector3 GetRotation()
    {
        Vector3 value = Vector3.zero;
        // The int overload of Random.Range excludes its maximum, so each axis gets a whole degree
        // from 0 to 359.
        value.x = Random.Range(0, 360);
        value.y = Random.Range(0, 360);
        value.z = Random.Range(0, 360);
        return value;
    }
}
