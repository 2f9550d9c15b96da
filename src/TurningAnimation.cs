/*
 * Rocks this RectTransform in an endless DOTween sequence. It tilts to +20° and −20° on Z over 0.7
 * s each and returns to level in 1 s. It then tilts to +45° and −45° on X and levels again, 1 s
 * per step, for 5.4 s per cycle. The sequence is built each time the object is enabled.
 */
using DG.Tweening;
using UnityEngine;

public class TurningAnimation : MonoBehaviour
{

    private RectTransform _rectTransform;    
    
    private void OnEnable()
    {
        _rectTransform = GetComponent<RectTransform>();
        Rotate();
    }

    private void Rotate()
    {
        Sequence seq = DOTween.Sequence();
        seq.SetLoops(-1);
        seq.Append(_rectTransform.DOLocalRotate(new Vector3(0,0,20), .7f));
        seq.Append(_rectTransform.DOLocalRotate(new Vector3(0,0,-20), .7f));
        seq.Append(_rectTransform.DOLocalRotate(new Vector3(0,0,0), 1));
        seq.Append(_rectTransform.DOLocalRotate(new Vector3(45,0,0), 1));
        seq.Append(_rectTransform.DOLocalRotate(new Vector3(-45,0,0), 1));
        seq.Append(_rectTransform.DOLocalRotate(new Vector3(0,0,0), 1));
    }
}
