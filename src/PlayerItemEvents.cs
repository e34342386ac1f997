/*
 * A registered forwarder that passes item pickups to the Player found in Start, so callers need no
 * Player reference.
 */
using UnityEngine;

public class PlayerItemEvents : MonoBehaviour
{
    private Player player;

    private void Awake()
    {
        Game.Add(this);
    }
    private void OnDestroy()
    {
        Game.Remove(this);
    }

    private void Start()
    {
        player = Game.Get<Player>();
    }

    public void PickupItem(ItemType type)
    {
        player.PickupItem(type);
    }
}
