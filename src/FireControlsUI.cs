/*
 * Each frame the joystick is off center, the player turns toward the stick direction, with stick Y
 * mapped to world Z, and fires; Game.rightInput reports whether the stick is held.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FireControlsUI : MonoBehaviour
{
	Player player;
	[SerializeField] Camera _cameraMain;
	[SerializeField] Joystick _joystick;

	void Start()
	{
		player = Game.Get<Player>();
	}

	void Update()
	{
		Game.rightInput = _joystick.axis != Vector3.zero;
		if (_joystick.axis != Vector3.zero)
		{
			Vector3 direction = _joystick.axis;
			direction.z = direction.y;
			direction.y = 0;
			player.transform.LookAt(player.position + direction);
			player.Fire();
		}
	}
}
