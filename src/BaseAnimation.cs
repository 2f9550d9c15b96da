/*
 * Drives a timed progress value from 0 toward 1 in a coroutine, and calls UpdateValues after each
 * step so subclasses can apply it. StartAnimation sets the duration and step and launches Animate.
 * Animate raises OnStarted, advances Progress until the duration is reached, and then calls
 * onCompleted. When Loop is set, onCompleted calls RestartAnimation, which stops, raises
 * onRestart, resets and starts again with the same timing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class BaseAnimation: MonoBehaviour
{
    private bool _isAnimating;
    private float _animatationTime;
    private float _animateUpdateTime;
    private float _progress;
    private Coroutine _animationCoroutine;

    [SerializeField]
    [Header("Is this animation looping")]
    protected bool _loop;

    public UnityEvent OnStarted;
    public UnityEvent OnCompleted;
    public UnityEvent OnRestart;
    
    #region Properties
    
    public bool IsAnimating
    {
        get { return _isAnimating; }
    }

    public bool Loop
    {
        get { return _loop; }
    }

    public float AnimationTime
    {
        get { return _animatationTime; }
    }

    public float Progress
    {
        get { return _progress; }
    }

    public GameObject ThisGameObject
    {
        get { return gameObject; }
    }
    
    #endregion
    
    private IEnumerator Animate()
    {
        float counter = 0;
        _isAnimating = true;
        onStarted();

        // Each step adds max(deltaTime, step), e.g. 3 s at a 0.5 s step gives Progress 1/6, 2/6 …
        // 1 over six steps. Progress can go past 1 when the step doesn't divide the time, e.g. 1 s
        // at 0.3 s ends at 1.2.
        while (_isAnimating)
        {
            counter += Mathf.Max(Time.deltaTime, _animateUpdateTime);
            _progress = counter / _animatationTime;
            
            if (counter >= _animatationTime)
                _isAnimating = false;
                      
            // UpdateValues runs after the wait, so the last call still sees the final Progress
            // that ended the loop. A step of 0 waits about one frame.
            yield return new WaitForSeconds(_animateUpdateTime);
            
            UpdateValues();
        }
        
        onCompleted();
    }
    
    public virtual void ResetAnimation()
    {
        _progress = 0;
        _isAnimating = false;
    }

    protected virtual void UpdateValues() { }
    
    protected virtual void onCompleted()
    {
        OnCompleted.Invoke();
        
        if (_loop)
            RestartAnimation();
    }

    protected virtual void onStarted()
    {
        OnStarted.Invoke();
    }
    
    protected virtual void onRestart()
    {
        OnRestart.Invoke();
    }

    public virtual void StartAnimation(float animationTime, float customUpdateTime = 0)
    {
        _animatationTime = animationTime;
        _animateUpdateTime = customUpdateTime;
        _animationCoroutine = StartCoroutine(Animate());
    }

    public virtual void StopAnimation()
    {
        if (_animationCoroutine != null)
            StopCoroutine(_animationCoroutine);
        _isAnimating = false;
    }

    /// <summary>
    /// onRestart runs before ResetAnimation and StartAnimation, so a subclass can change its
    /// settings (such as direction) before the next run begins.
    /// </summary>
    public virtual void RestartAnimation()
    {
        StopAnimation();
        onRestart();
        ResetAnimation();
        StartAnimation(_animatationTime, _animateUpdateTime);
    }
}
