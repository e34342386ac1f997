/*
 * Fades a CanvasGroup's alpha over duration seconds of unscaled time, so a fade still runs while
 * the time scale is zero.
 */
using System.Collections;
using UnityEngine;

public class Panel : EntityGameObject
{
    [Header("Panel")]
    [SerializeField]    protected float duration;
    [SerializeField]    protected CanvasGroup _canvasGroup;
    
    public float alpha
    {
        get {   return _canvasGroup.alpha;  }
        set {   _canvasGroup.alpha = value; }
    }

    public void FadeIn()
    {
        // Stopping running coroutines keeps an earlier fade from competing with this one.
        StopAllCoroutines();
        StartCoroutine(Fade(0f, 1f));
    }

    public void FadeOut()
    {
        StopAllCoroutines();
        StartCoroutine(Fade(1f, 0f));
    }

    public IEnumerator Fade(float start, float end)
    {
        alpha = start;

        while(alpha != end)
        {
            // Each frame moves alpha by unscaledDeltaTime / duration: with a duration of 0.5 that
            // is 2 per second. MoveTowards lands exactly on end, which lets the loop exit.
            alpha = Mathf.MoveTowards(alpha, end, Time.unscaledDeltaTime / duration);
            yield return null;
        }

        // A fade ending at 0 passes false and one ending at 1 passes true.
        SetActive(alpha != 0f);
    }
}
