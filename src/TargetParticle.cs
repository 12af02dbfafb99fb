using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A reward particle that flies from where it stands to a target (e.g. the coin counter) and is
/// hidden on arrival; CompleteAction runs when it lands.
/// </summary>
public class TargetParticle : MonoBehaviour
{
    public float flyTime = 1f;

    public Action CompleteAction;

    private Transform target;

    private Vector3 startPosition;

    private Tween flyTween;

    public bool IsPlay { get; private set; }

    public void SetTarget(Transform target)
    {
        this.target = target;
    }

    public void Play()
    {
        if (IsPlay || target == null)
        {
            return;
        }
        IsPlay = true;
        startPosition = transform.position;
        gameObject.SetActive(true);
        flyTween = transform.DOMove(target.position, flyTime).OnComplete(OnFlyComplete);
    }

    private void OnFlyComplete()
    {
        IsPlay = false;
        gameObject.SetActive(false);
        // Back to the start, so the next Play flies the same way.
        transform.position = startPosition;
        if (CompleteAction != null)
        {
            CompleteAction();
        }
    }

    private void OnDestroy()
    {
        if (flyTween != null)
        {
            flyTween.Kill();
        }
    }
}
