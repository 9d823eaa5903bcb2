/*
 * Spins its transform endlessly around the z axis, one full turn every 6 seconds at constant
 * speed, and unaffected by Time.timeScale.
 */
using DG.Tweening;
using UnityEngine;

[AddComponentMenu("DoTween/Tween Rotation")]
public class TweenRotation : MonoBehaviour {
	void Start ()
    {
       transform.DORotate( new Vector3(0, 0, 360), 6, RotateMode.FastBeyond360).SetUpdate(true).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
	}
}
