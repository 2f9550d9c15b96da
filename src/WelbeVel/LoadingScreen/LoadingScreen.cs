/*
 * Singleton that loads a scene in the background behind an overlay and holds activation until an
 * optional interstitial ad is done. Load subscribes to the ad's close and fail events, shows the
 * overlay and starts LoadSceneAsync with activation off. Update waits for progress 0.9, then
 * either shows the ad after 0.1 s behind BlackOverLay or activates at once. Either ad outcome
 * activates the scene after SceneDelay; once the operation is done the overlay hides, an ad may be
 * preloaded and async is cleared so another load can start. LoadFake shows the overlay around an
 * ad with no scene change.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace WelbeVel.LoadingScreen
{

    public class LoadingScreen : Singleton<LoadingScreen>
    {
        IShowAd ad;
        public Action<string> onSceneChanged;
        [Header ("Canvas overlay to show when loading")]
        public GameObject OverLay;
        public GameObject BlackOverLay;
        public bool PreloadAfterSceneLoad;

        [Header ("Shows the ad when scene is loaded")]
        public bool EnableAd = true;
        [Header ("Amount of seconds before showing the scene")]
        public float SceneDelay;
        bool isVirtuallyDone = false;
        float FakeLoad = 0f;
        bool isFakeLoading = false;

        protected override void Awake()
        {
            base.Awake();
            // ad stays null when this object has no IShowAd, and loads then activate without
            // waiting for an ad.
            ad = (IShowAd) GetComponent(typeof(IShowAd));
            // Overwrites the inspector value with the stored ads-disabled setting.
            EnableAd = !PlayerPrefsHelper.AreAdsDisabled();
        }

        public float Progress
        {
            get
            {
                // Reads 0 before any load and after Update clears async.
                if (async == null)
                    return 0f;
                
                return async.progress;
            }
        }
        public void ShowLoadingScreen()
        {
            OverLay.SetActive(true);
        }

        public void HideLoadingScreen()
        {
            OverLay.SetActive(false);
        }

        AsyncOperation async;

        public void Load(string levelName)
        {
            Debug.LogWarning("OnSceneChanged is null " + (onSceneChanged == null));
            // onSceneChanged is raised even when the busy check below then rejects the load.
            if (onSceneChanged != null)
            {
                onSceneChanged.Invoke(levelName);
            }

            // A load counts as pending until Update sets async to null after isDone, so a second
            // Load before then is ignored.
            if (async != null && !async.isDone)
                return;
            
            isVirtuallyDone = false;
            if (ad != null)
            {
                ad.OnCloseCallBack += OnAdClosed;
                ad.OnFailCallBack += OnAdFailClosed;
            }
            OverLay.SetActive(true);

            StartCoroutine(LoadScene(levelName));
        }


        public void Load(int index)
        {
            if (async != null && !async.isDone)
                return;
            
            isVirtuallyDone = false;
            if (ad != null)
            {
                ad.OnCloseCallBack += OnAdClosed;
                ad.OnFailCallBack += OnAdFailClosed;
            }
            OverLay.SetActive(true);

            StartCoroutine(LoadSceneByIndex(index));
        }

        IEnumerator LoadSceneByIndex(int index)
        {
            async = SceneManager.LoadSceneAsync(index);
            async.allowSceneActivation = false;

            yield return async;
        }

        IEnumerator LoadScene(string levelName)
        {
            async = SceneManager.LoadSceneAsync(levelName);
            async.allowSceneActivation = false;


            yield return async;
        }

        void OnAdFailClosed()
        {
            Debug.Log("Ad failed");
            // Both outcomes lead to ShowScene, so a failed ad still lets the scene appear after
            // the same delay.
            Invoke("ShowScene", SceneDelay);
        }

        void OnAdClosed()
        {
            Debug.Log("Ad Closed by user");
            Invoke("ShowScene", SceneDelay);
        }

        void ShowScene()
        {
            Debug.Log("Showing Next Scene");
            // Progress stays at 0.9 until this flag is set; the handlers are removed afterwards so
            // the next Load can add them again without duplicates.
            async.allowSceneActivation = true;
            if (ad != null)
            {
                ad.OnCloseCallBack -= OnAdClosed;
                ad.OnFailCallBack -= OnAdFailClosed;
            }
        }

        void OnLevelWasLoaded(int level)
        {
            // Hides both overlays after every scene load, whether or not an ad was shown.
            SafetyClose();
        }

        void Update()
        {
            // Unity holds progress at 0.9 while activation is off, so this fires once per load;
            // isVirtuallyDone stops it repeating on later frames.
            if (!isVirtuallyDone && async != null && async.progress >= 0.9f)
            {
                
                if (ad != null && EnableAd)
                {
                    Debug.Log("Ad.show initiating");
                    BlackOverLay.SetActive(true);
                    Invoke("DisplayAd", 0.1f);
                }
                else
                {
                    ShowScene();
                }
                isVirtuallyDone = true;
            }

            // isDone becomes true only after activation, so this runs after ShowScene.
            if (async != null && async.isDone)
            {
                OverLay.SetActive(false);
                if (PreloadAfterSceneLoad && ad != null)
                {
                    ad.Preload();
                }
                // Clearing async ends the pending state checked by Load and makes Progress read 0.
                async = null;
            }
        }

        void DisplayAd()
        {
            ad.Show();
        }

        /// <summary>
        /// Shows the overlay without loading a scene and waits for the ad's next close or fail. cb
        /// is added to both events, so it runs on either outcome. Without an ad, cb runs at once and
        /// the overlay closes as after an ad.
        /// </summary>
        public void LoadFake(Action cb)
        {
            FakeLoad = 0f;
            if (ad != null)
            {
                ad.OnCloseCallBack += OnFakeLoadClose;
                ad.OnFailCallBack += OnFakeLoadClose;
                if (cb != null)
                {
                    ad.OnCloseCallBack += cb;
                    ad.OnFailCallBack += cb;
                }
            }
            else
            {
                Invoke("SafetyClose", 1f);
                if (cb != null)
                {
                    cb();
                }
            }
            isFakeLoading = true;
            OverLay.SetActive(true);
        }

        void OnFakeLoadClose()
        {
            Invoke("SafetyClose", 1f);
            // Clearing both events removes cb together with every other subscriber.
            ad.ClearCloseCallBack();
            ad.ClearFailCallBack();
            isFakeLoading = false;
        }

        void SafetyClose()
        {
            OverLay.SetActive(false);
            BlackOverLay.SetActive(false);
        }
    }
}
