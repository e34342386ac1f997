using System.Collections.Generic;
using UnityEngine;

public class CameraMain : EntityTransform
{
    private Player player;

    [SerializeField]
    private float _speed = default;

    [SerializeField]
    private Camera _component = default;

    public Camera component
    {
        get { return _component; }
    }

#if UNITY_EDITOR
    private Vector3 boundVector;
#endif

    private void Awake()
    {
       
        Game.Add(this);
    }

    private void OnDestroy()
    {
        Game.Remove(this);
    }

    private void OnDrawGizmos()
    {
        if (null == _component) { return; }

        Vector3 pos = position + (Vector3)_component.rect.position;
        pos.y = 0f;

#if UNITY_EDITOR
        boundVector = UnityEditor.Handles.PositionHandle(pos, Quaternion.identity);
#endif
    }

    private void Start()
    {
        player = Game.Get<Player>();
    }

    private void Update()
    {
        Vector3 playerPosition = player.position;
        playerPosition.y = position.y;

        position = Vector3.Lerp(position, playerPosition, Time.deltaTime * _speed);
    }
}
