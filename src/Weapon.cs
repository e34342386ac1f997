/*
 * Fire triggers every WeaponSystem in _system at once, and each system handles its own timing and
 * effects.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    protected float _timer;
    [SerializeField]
    protected WeaponSystem[] _system;

    public void Fire()
    {
        for (int i = 0; i < _system.Length;i++)
        {
            _system[i].Fire();
        }
    }
}
