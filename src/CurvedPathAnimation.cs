using DG.Tweening;
using UnityEngine;

public static class CurvedPathAnimation
{
    /// <summary>
    /// Moves target along an arc to destination; curvature is the arc's height as a part of the distance.
    /// </summary>
    public static Tween Animate(Transform target, Transform destination, float duration, TweenCallback onComplete, float curvature, Ease ease)
    {
        Vector3 start = target.position;
        Vector3 distance = destination.position - start;
        Vector3 control = start + distance / 2 + new Vector3(-distance.y, distance.x, 0) * curvature;
        float progress = 0;
        return DOTween.To(() => progress, value =>
        {
            progress = value;
            Vector3 end = destination.position;
            target.position = (1 - value) * (1 - value) * start + 2 * (1 - value) * value * control + value * value * end;
        }, 1f, duration).SetEase(ease).OnComplete(onComplete);
    }
}
