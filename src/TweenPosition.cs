/*
 * DOTween component that, delay seconds after Start, moves its transform either by addValue or to
 * a world point derived from another RectTransform, then destroys its GameObject when the tween
 * completes. SetUpdate(true) makes the tween ignore Time.timeScale. Pause and Play need Move to
 * have run first, because tweener is null until then.
 */
using DG.Tweening;
using UnityEngine;

[AddComponentMenu("DoTween/Tween Position")]
public class TweenPosition : MonoBehaviour
{
    public RectTransform endValue;
    public Vector3 addValue = Vector3.zero;
    public float duration = 1;
    public Ease ease = Ease.InCirc;
    public bool isLoop = false;
    public int delay = 0;

    public Transform canvas;

    private Tween tweener;

    void Start()
    {
        Invoke("Move", delay);
    }

    private void Move()
    {
        Vector3 v = transform.position;
        if (endValue == null)
        {
            v = v + addValue;
        }
        else
        {
            // anchoredPosition plus sizeDelta, scaled by the canvas, is treated as a screen point
            // and converted at depth 10; position (100, 50), size (40, 40) and scale 2 give (280,
            // 180).
            Vector2 point = (endValue.anchoredPosition + endValue.sizeDelta) * canvas.lossyScale.x;
            v = Camera.main.ScreenToWorldPoint(new Vector3(point.x, point.y, 10));
        }

        tweener = transform.DOMove(v, duration).SetUpdate(true).SetEase(ease);
        if (isLoop)
        {
            // Infinite Yoyo loops never complete, so the Destroy in onComplete does not run.
            tweener.SetLoops(-1, LoopType.Yoyo);
        }

        tweener.onComplete = () =>
        {
            Destroy(gameObject);
        };
    }

    public void Pause()
    {
        tweener.Pause();
    }

    public void Play()
    {
        tweener.Play();
    }
}
