/*
 * One star of the rating panel: it forwards clicks and hover enter and exit to the StarHandler
 * that sets its ID and Handler, and ignores hover until shortly after it starts.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine.UI;

namespace WelbeVel.Rateme
{
    public class StarButton : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [HideInInspector]
		public int ID;
        [HideInInspector]
		public StarHandler Handler;

		private float time;
		private bool canHover;

        IEnumerator Start()
		{
            Time.timeScale = 0.01f;
			time = Time.time;
			// WaitForSeconds counts scaled time, so with timeScale at 0.01 this 0.0025 s wait
			// lasts about 0.25 real seconds.
			yield return new WaitForSeconds (0.0025f);
			canHover = true;
			Debug.Log ("FACKYOE");
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			Handler.StarClicked ();
		}
		public void OnPointerDown(PointerEventData eventData)
		{

		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			if(canHover)
				Handler.HoverStar (ID);
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			Handler.HoverExitStar (ID);
		}

		public void OnPointerUp(PointerEventData eventData)
		{

		} 
	}

}
