using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace WelbeVel.Rateme
{
    public class RatemeHandler : Singleton<RatemeHandler>
    {
        public GameObject Instance;
        public GameObject Prefab;

        public string AndroidID;
        public string iOSGameID;
        public string iOSPublisher;

        [HideInInspector]
        public List<RatemeTimeTable> TimeTables = new List<RatemeTimeTable>();

        public bool ShowRateButton = false, ShowNeverButton = false, ShowMaybeButton = false;

        [Header ("The amount of hours allowed to show again")]
        public int ShowAgainTime;
        void Start()
        {
            AndroidID = Application.bundleIdentifier;
            ValidateRateme();
        }
        #if UNITY_EDITOR
        void OnValidate()
        {
            AndroidID = Application.bundleIdentifier;
        }
        #endif
        internal void ShowGamePage()
        {
            DisableRateme();
            Application.OpenURL("market://details?id=" + AndroidID);
        }

        void ValidateRateme()
        {
            if(IsDisabled())
                DestroyImmediate(gameObject);
        }

        void OnLevelWasLoaded()
        {
            ProcessRateme();
        }

        void ProcessRateme()
        {
            Debug.Log(!IsAllowedToDisplay());
            if(IsDisabled())
                return;
            
            if (!IsAllowedToDisplay())
                return;
            
            string levelName = SceneManager.GetActiveScene().name;

            var table = TimeTables.SingleOrDefault(x => x.Name == levelName);

            if (table == null)
                return; 

            int index = TimeTables.IndexOf(table);

            TimeTables[index].Count++;

            if (TimeTables[index].Count >= TimeTables[index].ShowAfterCount)
            {
                ShowNow();
                TimeTables[index].Count = 0; 
            }
        }

        public void ShowNow()
        {
            Instantiate(Prefab);
        }

        internal void DisableRateme()
        {
            PlayerPrefs.SetInt("ratemeDisabled", 1);

            ValidateRateme();
        }

        public bool IsDisabled()
        {
            return PlayerPrefs.GetInt("ratemeDisabled", 0) == 1;
        }

        public void SetNextDisplay()
        {
            PlayerPrefs.SetString("ratemedate", System.DateTime.Now.ToString());
        }

        bool IsAllowedToDisplay( )
        {
            if (!PlayerPrefs.HasKey("ratemedate"))
                return true;
            
            System.DateTime lastDisplay = System.Convert.ToDateTime(PlayerPrefs.GetString("ratemedate"));

            System.DateTime now = System.DateTime.Now;

            int time = (int) ((now - lastDisplay).TotalHours);

            Debug.Log(time);

            return time >= ShowAgainTime;
        }

        public void Reset()
        {
            PlayerPrefs.DeleteKey("ratemeDisabled");
            PlayerPrefs.DeleteKey("ratemedate");
        }

    }
    /// <summary>
    /// Allows you to set the amount of times a scene should be loaded to show the rate me panel
    /// </summary>
    [System.Serializable]
    public class RatemeTimeTable
    {
        public string Name = string.Empty; 

        public int ShowAfterCount;
        public int Count;
    }

}
