/*
 * Each frame copies the progress of the LoadingScreen on this GameObject into the image fill and a
 * whole-number percentage.
 */
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.LoadingScreen;

namespace WelbeVel.LoadingScreen
{
    public class ProgressBar : MonoBehaviour
    {
        public Image Bar;
        public Text Text;

        LoadingScreen ls;

        void Start()
        {
            ls = GetComponent<LoadingScreen>();
        }

        void Update()
        {
            if (Bar != null)
            {
                Bar.fillAmount = ls.Progress;
            }
            if (Text != null)
            {
                // The cast truncates, so a progress of 0.456 reads as 45%.
                Text.text = (int) (ls.Progress * 100f) + "%";
            }
        }
    }
}
