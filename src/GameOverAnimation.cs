/*
 * On enable, scales the panel up from zero, shakes it, then after a half-second pause shrinks it
 * back to zero and only then activates the next screen, chaining each step through OnComplete.
 */
using UnityEngine;
using DG.Tweening;

public class GameOverAnimation : MonoBehaviour
{
    private RectTransform rect;

    public GameObject nextScreen;

    private void OnEnable()
    {
        rect = GetComponent<RectTransform>();
        rect.localScale = new Vector3(0f, 0f, 0f);
        rect.DOScale(new Vector3(1f, 1f, 1f), .6f).SetEase(Ease.InQuad).OnComplete(DoWobble);
    }

    private void DoWobble()
    {
        rect.DOShakeScale(1f, .5f, 3, 70).OnComplete(ZoomOut);
    }

    private void ZoomOut()
    {
        rect.DOScale(new Vector3(0f, 0f, 0f), .6f).SetDelay(.5f).SetEase(Ease.OutQuad).OnComplete(ActivateNextScreen);
    }

    private void ActivateNextScreen()
    {
        nextScreen.SetActive(true);
    }
}
