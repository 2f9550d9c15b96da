/*
 * Drives a startup screen through three states: the slider fills to 0.6 over logoTime seconds,
 * then build scene 1 loads in the background with its progress mapped onto the remaining 0.4, and
 * finally the bar is set full and the scene may activate.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Initialization : MonoBehaviour 
{
	public float logoTime;
	public Slider slider;

	private float loadCounter;
	private AsyncOperation async;

	private StateMachine<State> state;

	public enum State
	{
		ShowLogo,
		LoadScene,
		StartScene
	}

	void Awake()
	{
		state = new StateMachine<State>(this);
	}

	void Update()
	{
		state.Update();
	}

	void Start()
	{
		state.SetState(State.ShowLogo);
	}


	void Update_ShowLogo()
	{
		loadCounter += Time.deltaTime;

		if(slider != null)
			slider.value = loadCounter / logoTime * 0.6f;

		if(loadCounter > logoTime)
			state.SetState(State.LoadScene);
	}

	void Begin_LoadScene()
	{
		async = SceneManager.LoadSceneAsync(1);
		async.allowSceneActivation = false;


		StartCoroutine(LoadSceneByIndex()); 
	}

	IEnumerator LoadSceneByIndex()
	{
		// Load progress holds at 0.9 while activation is off, so the loop stops at 0.85 instead of
		// waiting for 1; the bar stays just under 0.6 + 0.85 * 0.4 = 0.94 until StartScene.
		while (async.progress < 0.85f)
		{
			
			float progress = 0.6f + (async.progress * 0.4f);

			if(slider != null)
				slider.value = progress;

			yield return null;
		}

		state.SetState(State.StartScene);
	}


	void Begin_StartScene()
	{
		if(slider != null)
			slider.value = 1f;
		
		async.allowSceneActivation = true;
	}



}
