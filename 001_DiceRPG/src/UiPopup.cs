using System;
using DG.Tweening;
using Soldalio.Framework;
using UnityEngine;

/// <summary>
/// Base of popups: shows and hides its object, fading its CanvasGroup (when it has one) in and
/// out.
/// </summary>
public abstract class UiPopup : PFBehaviour
{
    private const float FadeDuration = 0.25f;

    public UiAnimation.UiAnimationDisplayState DisplayState { get; private set; }

    public abstract void Show();

    public abstract void Hide();

    protected void AnimateShow(Action onComplete)
    {
        gameObject.SetActive(true);
        Fade(UiAnimation.UiAnimationDisplayState.Opening, 1f, UiAnimation.UiAnimationDisplayState.Visible, onComplete);
    }

    protected void AnimateHide(Action onComplete)
    {
        Fade(UiAnimation.UiAnimationDisplayState.Closing, 0f, UiAnimation.UiAnimationDisplayState.Hidden, () =>
        {
            gameObject.SetActive(false);
            if (onComplete != null) onComplete();
        });
    }

    private void Fade(UiAnimation.UiAnimationDisplayState during, float alpha, UiAnimation.UiAnimationDisplayState end, Action onComplete)
    {
        DisplayState = during;
        CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
        if (canvasGroup == null)
        {
            DisplayState = end;
            if (onComplete != null) onComplete();
            return;
        }
        canvasGroup.DOFade(alpha, FadeDuration).OnComplete(() =>
        {
            // A later Show or Hide has taken over; its own fade finishes the job.
            if (DisplayState != during) return;
            DisplayState = end;
            if (onComplete != null) onComplete();
        });
    }
}
