/*
 * Each frame moves the player by the joystick and, unless the fire input is held, turns the player
 * to face the stick direction on the ground plane.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MoveControlsUI : MonoBehaviour
{
	Player player;

	[SerializeField] Joystick _joystick;
	[SerializeField] Camera _cameraMain;


	void Start()
	{
		player = Game.Get<Player>();
	}

	void Update()
	{
		player.Move(_joystick.axis);

		if (!Game.rightInput && _joystick.axis != Vector3.zero)
		{
			Vector3 direction = _joystick.axis;
			direction.z = direction.y;
			direction.y = 0;
			player.transform.LookAt(player.position + direction);
		}
	}
}
