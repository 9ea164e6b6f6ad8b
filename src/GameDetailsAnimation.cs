/*
 * Each time the object is enabled, scales its panel up from zero, shakes it, then tweens it back
 * to full size, while two buttons pop in one after another.
 */
using UnityEngine;
using DG.Tweening;

public class GameDetailsAnimation : MonoBehaviour
{
    private RectTransform rect;

    public RectTransform button1;
    public RectTransform button2;

    private void OnEnable()
    {
        rect = GetComponent<RectTransform>();
        rect.localScale = new Vector3(0f, 0f, 0f);
        rect.DOScale(new Vector3(1f, 1f, 1f), .6f).SetEase(Ease.InQuad).OnComplete(DoWobble);

        // Buttons
        button1.localScale = new Vector3(0f, 0f, 0f);
        button2.localScale = new Vector3(0f, 0f, 0f);
        // Delays of 0.7s and 0.9s start the buttons after the 0.6s panel tween, one after the
        // other.
        button1.DOScale(new Vector3(1f, 1f, 1f), .3f).SetDelay(.7f).SetEase(Ease.InQuad);
        button2.DOScale(new Vector3(1f, 1f, 1f), .3f).SetDelay(.9f).SetEase(Ease.InQuad);
    }

    private void DoWobble()
    {
        rect.DOShakeScale(.5f, .2f, 3, 70).OnComplete(EnsureZoomToNormal);
    }

    private void EnsureZoomToNormal()
    {
        rect.DOScale(new Vector3(1f, 1f, 1f), .2f).SetEase(Ease.InQuad);
    }
}
