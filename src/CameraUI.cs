/*
 * Registers the UI camera with Game while it exists, so other code can reach it by type.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraUI : MonoBehaviour
{
    [SerializeField]
    private Camera _component = default;

    public Camera component
    {
        get { return _component; }
    }

    private void Awake()
    {
        Game.Add(this);
    }

    private void OnDestroy()
    {
        Game.Remove(this);
    }
}
