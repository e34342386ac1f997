/*
 * Implements a virtual on-screen joystick. Pointer down may move the base to the touch, and drag
 * keeps the knob within distance of the base. UpdateValue turns the knob's local offset into axis,
 * scaled so its length is at most 1, in the XY or XZ plane. Pointer up recenters the knob and
 * returns a movable base to the position captured in Initialize. With fade on, the canvas group
 * alpha moves toward 1 while the joystick is held and toward 0 after release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public enum Direction
    {
        XY,
        XZ
    }

    private bool down;
    private Vector3 offset;
    private Vector3 bottomStart;

    public Vector3 axis { get; protected set; }

    [SerializeField]    private bool stationary;
    [SerializeField]    private float distance;
    [SerializeField]    private float treshold;
    [SerializeField]    private RectTransform top;
    [SerializeField]    private RectTransform bottom;
    [SerializeField]    private Direction direction;

    [Header("Fade")]
    [SerializeField]    private bool fade;
    [SerializeField]    private CanvasGroup canvasGroup;

    private Camera _camera;
    private Canvas _canvas;


    private void OnEnable()
    {
        Initialize();
    }

    private void Start()
    {
        _camera = Game.Get<CameraUI>().component;
        _canvas = Game.Get<GameplayUI>().GetComponent<Canvas>();

        if (false == fade) return;
        canvasGroup.alpha = 0f;
    }

    private void Update()
    {
        if (false == fade) return;

        float target = down ? 1 : 0;
        // Alpha changes by 2 per second, so a full fade takes half a second.
        canvasGroup.alpha = Mathf.MoveTowards(canvasGroup.alpha, target, Time.deltaTime * 2f);
    }

    public virtual void OnPointerDown(PointerEventData data)
    {
        down = true;

        Vector3 position = data.position;
        // Setting z to the canvas plane distance makes ScreenToWorldPoint land on the canvas
        // plane, so the result can be compared with the RectTransforms' world positions.
        position.z = _canvas.planeDistance;

        position = _camera.ScreenToWorldPoint(position);

        // Squared lengths avoid a square root. A touch within treshold of the base leaves both
        // base and knob where they are.
        float mag = (position - bottom.position).sqrMagnitude;
        float sq = treshold * treshold;

        if (mag > sq)
        {
            if(false == stationary)
            {
                bottom.position = position;
            }

            top.localPosition = Vector3.zero;
        }

        offset = top.position - bottom.InverseTransformPoint(position);
    }

    public virtual void OnPointerUp(PointerEventData data)
    {
        down = false;

        if(false == stationary)
        {
            bottom.position = bottomStart;
        }

        top.localPosition = Vector3.zero;

        UpdateValue(top.localPosition);
    }

    public void OnDrag(PointerEventData data)
    {
        Vector3 position = data.position;
        position.z = _canvas.planeDistance;

        position = _camera.ScreenToWorldPoint(position);
        // Clamping the knob's offset to radius distance keeps the axis length at most 1.
        top.localPosition = Vector3.ClampMagnitude(bottom.InverseTransformPoint(position), distance);

        UpdateValue(top.localPosition);
    }

    public void Initialize()
    {
        axis = Vector3.zero;

        if(false == stationary)
        {
            // The start position is captured only for a movable base, since only that one is moved
            // back on release.
            bottomStart = bottom.transform.position;
        }
    }

    public void UpdateValue(Vector3 value)
    {
        // The two negations cancel, so axis is the offset divided by distance: with distance 100,
        // an offset of (50, 20) gives (0.5, 0.2, 0) for XY and (0.5, 0, 0.2) for XZ.
        Vector3 v = -value;
        v /= distance;

        switch (direction)
        {
            case Direction.XY:  axis = new Vector3(-v.x, -v.y, 0f); break;
            case Direction.XZ:  axis = new Vector3(-v.x, 0f, -v.y); break;
        }
    }
}
