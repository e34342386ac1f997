/*
 * Turns a held press on a UI button into aiming and firing. Pointer events store the latest
 * pointer and whether it is down. Each frame while it is down, the player turns toward the point
 * where the main camera's ray through the pointer meets a horizontal plane at the player's height,
 * and then fires. The held state is written to Game.rightInput every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FireButtonUI : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
{
	bool _down;
	public bool down { get; protected set; }

	Player player;
	PointerEventData pointer;

	[SerializeField] Camera _cameraMain;
	[SerializeField] Camera _cameraUI;

	public RectTransform rt => transform as RectTransform;

	void Start()
	{
		player = Game.Get<Player>();
	}

	private void Update()
	{
		Game.rightInput = down;
		if (down)
		{
			player.transform.LookAt(Look(), Vector3.up);
			player.Fire();
		}
	}

	public void OnBeginDrag(PointerEventData data)
	{
		pointer = data;
	}

	public void OnDrag(PointerEventData data)
	{
		pointer = data;
	}

	public void OnEndDrag(PointerEventData data)
	{
		pointer = data;
	}

	void SetDraggedPosition(PointerEventData data)
	{
		if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, data.position, data.pressEventCamera, out Vector3 pos))
		{
			rt.position = pos;
		}
	}

	public void OnPointerDown(PointerEventData data)
	{
		pointer = data;
		down = true;
	}

	public void OnPointerUp(PointerEventData data)
	{
		pointer = data;
		down = false;
	}

	private Vector3 Look()
	{
		if (pointer == null) return player.transform.forward;

		Ray ray = _cameraMain.ScreenPointToRay(pointer.position);
		Plane plane = new Plane(Vector3.up, new Vector3(0, player.position.y, 0));
		// If the ray is parallel to the plane, Raycast sets distance to 0, so the aim point is the
		// ray origin.
		plane.Raycast(ray, out float distance);
		return ray.GetPoint(distance);
	}
}
