/*
 * Steps through a fixed list of TutorialInfo pages and fades a CanvasGroup in or out. Awake hides
 * every page and shows the first; OnContinue hides the given page and shows the next, and after
 * the last one fades out and raises OnTutorialCompleted. Show raises OnTutorialStarted at once,
 * not when the fade ends, and input is enabled or blocked only when a fade finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class TutorialManager : MonoBehaviour 
{
	[SerializeField]
	private CanvasGroup _canvasGroup;

	[SerializeField]
	private TutorialInfo[] _infos;

	[SerializeField]
	private float _animationDuration = 1f;

	private bool _isAnimating;
	private float _progress;

	[Space()]
	public UnityEvent OnTutorialStarted;
	public UnityEvent OnTutorialCompleted;

	public void Show()
	{
		StartCoroutine(Animate(true));
		OnTutorialStarted.Invoke();
	}

	public void Hide()
	{
		StartCoroutine(Animate(false));
	}

	void Awake()
	{
		for (int i = 0; i < _infos.Length; i++)
		{
			var info = _infos[i];

			if(info == null)
				continue;

			info.SetID(0);
			info.Hide();

			//Shows the first index of the tutorial infos
			if(i == 0)
				info.Show();
		}
	}

	public void OnContinue(int index)
	{
		DisableWindow(index);
		index++;

		// With three pages, OnContinue(2) hides page 2, index becomes 3, no page is shown and the
		// tutorial completes.
		if(index <= _infos.Length - 1)
			EnableWindow(index);

		if(index > _infos.Length - 1)
		{
			Hide();
			TutorialCompleted();
		}

	}

	void EnableWindow(int index)
	{
		_infos[index].Show();
	}

	void DisableWindow(int index)
	{
		_infos[index].Hide();
	}

	void TutorialCompleted()
	{
		OnTutorialCompleted.Invoke();
	}


	IEnumerator Animate(bool isShowing)
	{
		// A fade requested while another runs is dropped rather than queued, so Hide during the
		// Show fade has no effect.
		if(_isAnimating)
			yield break;

		float counter = 0f;


		_isAnimating = true;
		while(_isAnimating)
		{
			counter += Time.deltaTime;
			_progress = counter / _animationDuration;

			UpdateAnimation(isShowing);

			// The loop runs one frame past the duration, so progress can overshoot, say to 1.02;
			// the clamp keeps alpha within 0 to 1.
			if(counter > _animationDuration)
				_isAnimating = false;

			yield return _progress;
		}

		AnimationCompleted(isShowing);
	}

	void UpdateAnimation(bool isShowing)
	{
		_canvasGroup.alpha = isShowing ? _progress : 1f - _progress;
		_canvasGroup.alpha = Mathf.Clamp(_canvasGroup.alpha, 0f, 1f);
	}

	void AnimationCompleted(bool isShowing)
	{
		_canvasGroup.blocksRaycasts = isShowing;
		_canvasGroup.interactable = isShowing;
	}


}
