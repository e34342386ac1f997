using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shakes the camera rig on kills and then restores its starting position.
/// </summary>
public class CameraRoot : EntityTransform
{
    private Vector3 awakePosition;

    private void Awake()
    {
        awakePosition = position;
        Game.Add(this);
    }

    private void OnDestroy()
    {
        Game.Remove(this);
    }

    public void Shake()
    {
        // The shake moves all axes and a shake started during another ends off its start, so the
        // starting position is put back afterwards to stop drift.
        transform.DOShakePosition(0.5f, 0.5f, 10, 90f, false, true).OnComplete(ResetPosition);
    }

    private void ResetPosition()
    {
        position = awakePosition;
    }
}
