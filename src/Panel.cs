/*
 * Base for fading panels: alpha passes through to the CanvasGroup, and FadeIn or FadeOut run Fade,
 * which deactivates the panel once alpha reaches 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Panel : EntityGameObject
{
    [Header("Panel")]
    [SerializeField] protected float duration;
    [SerializeField] protected CanvasGroup _canvasGroup;

    public float alpha
    {
        get
        {
            return _canvasGroup.alpha;
        }
        set
        {
            _canvasGroup.alpha = value;
        }
    }

    public void FadeIn()
    {
        StartCoroutine(Fade(0f, 1f));
    }

    public void FadeOut()
    {
        StartCoroutine(Fade(1f, 0f));
    }
    public IEnumerator Fade(float start, float end)
    {
        alpha = start;
        while (alpha != end)
        {
            // Unscaled time keeps fades running under any time scale; a duration of 0.5 gives a
            // step of 2 per second. MoveTowards lands exactly on end, so the loop stops.
            alpha = Mathf.MoveTowards(alpha, end, Time.unscaledDeltaTime / duration);
            yield return null;
        }
        SetActive(alpha != 0f);
    }
}
