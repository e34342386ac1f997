/*
 * Drag-based movement: each frame, the offset from the drag start to the latest pointer position,
 * clamped to _strength pixels, goes to the player. The start then eases toward the end, so a
 * finger held still slowly stops moving the player.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TouchControlsUI : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	bool _down;
	Player _player;

	Vector2 start;
	Vector2 end;
	Vector3 direction;

	[SerializeField] float _strength;
	[SerializeField] float _elasticity;
	[SerializeField] Camera _camera;

	[SerializeField] Text _debug;

	void Start()
	{
		_player = Game.Get<Player>();
		_debug.text = _player.ToString();
	}

	void Update()
	{
		direction = (end - start);
		direction = Vector3.ClampMagnitude(direction, _strength);
		// Player.Move takes the offset itself and turns screen X and Y into world X and Z.
		_player.Move(direction);
		// With _elasticity 5 at 60 fps, start closes about 8% of the gap each frame.
		start = Vector3.Lerp(start, end, Time.deltaTime * _elasticity);
	}

	public void OnBeginDrag(PointerEventData data)
	{
		start = data.position;
	}

	public void OnDrag(PointerEventData data)
	{
		end = data.position;
	}

	public void OnEndDrag(PointerEventData data)
	{

	}
}
