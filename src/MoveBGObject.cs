/*
 * Bobs a sprite's local Y between topY and bottomY indefinitely: each tween's completion callback
 * starts the opposite tween, and every leg takes time seconds with the chosen ease.
 */
using UnityEngine;
using DG.Tweening;

public class MoveBGObject : MonoBehaviour
{

    public float time = 2;
    /// <summary>
    /// With both bounds left at 0, the tweens keep firing but the object never moves.
    /// </summary>
    public float topY = 0;
    public float bottomY = 0;
    public Ease ease = Ease.InOutQuint;

    // Use this for initialization
    void Start()
    {
        MoveUp();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void MoveUp()
    {
        TweenCallback cb = new TweenCallback(MoveDown);
        GetComponent<SpriteRenderer>().transform.DOLocalMoveY(topY, time).SetEase(ease).OnComplete(cb);
    }
    private void MoveDown()
    {
        TweenCallback cb = new TweenCallback(MoveUp);
        GetComponent<SpriteRenderer>().transform.DOLocalMoveY(bottomY, time).SetEase(ease).OnComplete(cb);
    }
}
