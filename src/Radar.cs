/*
 * Draws a rotating minimap. Mission landmark events add and remove blip markers, and every frame
 * each blip is placed by its flat (x, z) offset from the player, divided by Ratio and kept within
 * DisplayRadius. The map child turns with the player's heading, while compass labels and blips are
 * counter-rotated to stay upright. ReScale steps a zoom factor that tweens Ratio.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Objective indexes MissionManager.Meta for the blip's icon and color; MarkID later matches the
/// blip to remove.
/// </summary>
public class LandmarkMessageEvent : EventArgs {
	public string MarkID;
	public Vector3 Position;
	public MissionType Objective;
}

public class Radar : MonoBehaviour {
	public GameObject BlipPrefab;
	public float DisplayRadius = 100f;
	public float Ratio = 15f;
	public float InitRatio = 15f;
	public float BlipMinScale = 0.5f;
	public float BlipMaxScale = 2f;

	private float scaleFactor = 1f;

	public GameObject AirfieldA;
	public GameObject AirfieldB;
	public GameObject AirfieldC;
	public GameObject AirfieldD;
	public GameObject AirfieldE;

	Transform player;
	public List<Blip> blips;

	Transform rotator;
	Transform compass;

	public UnityEngine.UI.Text ZoomText;

	void Awake () {
		blips = new List<Blip>();
	}
	void Start () {
		MissionManager mManager = GameObject.FindGameObjectWithTag ("MissionManager").GetComponent<MissionManager> ();

		if (mManager != null) {
			GameManager _gameManager = FindObjectOfType<GameManager> ();
			// Only the mission at the game manager's current index is subscribed here.
			Mission _cMission = mManager._missions [_gameManager.CurrentMission].GetComponent<Mission> ();
			if(_cMission != null) { //If there no mission left for player, the reference can be null, so we have to check it out
				_cMission.OnAddLandMark += OnAddBlip;
				_cMission.OnRemoveLandMark += OnRemoveBlip;
				Debug.Log (_cMission.name);
			}
		}
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		rotator = this.transform.GetChild (0);
		compass = rotator.FindChild ("Compass");

		InitRatio = Ratio;
	}

	void OnRemoveBlip (object sender, LandmarkMessageEvent msg) {
		Debug.Log ("Removing Blip");
		if (blips.Count < 1) {
			return;
		}

		Blip targetBlip = null;
		for (int i = 0; i < blips.Count; i++) {
			if (blips [i].MarkID == msg.MarkID) {
				targetBlip = blips [i];
				break;
			}
		}

		// The blip stays in the list and keeps being positioned during the one-second fade; it is
		// destroyed and removed only when the fade completes.
		if (targetBlip != null) {
			targetBlip.GetComponent<CanvasGroup> ()
				.DOFade (0, 1.0f)
				.OnComplete (() => {
					Destroy (targetBlip.gameObject);
					blips.Remove (targetBlip);
				});
		}
	}

	void OnAddBlip (object sender, LandmarkMessageEvent msg) {
		Debug.Log ("Adding Blip");
		var blip = GameObject.Instantiate (BlipPrefab);
		blip.transform.SetParent (this.transform.GetChild (0), false);

		var img = blip.GetComponent<UnityEngine.UI.Image> ();
		var comp = blip.AddComponent<Blip> ();

		var mManager = GameObject.FindGameObjectWithTag ("MissionManager").GetComponent<MissionManager> ();
		var icon = blip.transform.FindChild ("Icon");
		icon.GetComponent<UnityEngine.UI.Image> ().sprite = mManager.Meta [(int)msg.Objective].Icon;
		img.color = mManager.Meta [(int)msg.Objective].BG;

		comp.WorldPosition = msg.Position;
		comp.MarkID = msg.MarkID;
		var group = comp.gameObject.AddComponent<CanvasGroup> ();
		group.alpha = 0f;
		group.DOFade (1, 1.0f);

		blips.Add (comp);
	}
	void Update () {
		rotator.localEulerAngles = new Vector3 (0f, 0f, player.localEulerAngles.y);
		for (int i = 0; i < compass.childCount; i++) {
			// Counter-rotation cancels the map's turn so the compass labels stay upright.
			compass.GetChild (i).localEulerAngles = new Vector3 (0f, 0f, -rotator.localEulerAngles.z);
		}

		foreach (var blip in blips) {
			var pp = new Vector2 (player.position.x, player.position.z);
			var bp = new Vector2 (blip.WorldPosition.x, blip.WorldPosition.z);
			var dir = bp - pp;
			// With Ratio 15, a blip 500 units away gives distance 33.3 and scale 0.33, clamped up
			// to 0.5, and sits 33.3 from the center; at 3000 units, distance 200 is pinned to the
			// edge at 100 and the scale clamps to 2.
			var distance = Vector2.Distance (pp, bp)/Ratio;

			var scaleFactor = distance/DisplayRadius;
			scaleFactor = Mathf.Clamp (scaleFactor, BlipMinScale, BlipMaxScale);
			blip.transform.localScale = new Vector3(scaleFactor,scaleFactor,1f);

			// A blip exactly at the player's position normalizes to zero and sits at the center.
			dir.Normalize ();
			var clampedDist = (distance > DisplayRadius) ? DisplayRadius : distance;
			dir *= clampedDist;
			blip.transform.localPosition = dir;
			blip.transform.localEulerAngles = new Vector3 (0f, 0f, -player.localEulerAngles.y);
		}
	}

	Tween zoomTween;
	public void ReScale() {
		if (zoomTween != null && zoomTween.IsPlaying ()) {
			// Kill(false) stops the tween without jumping to its end, so the new tween starts from
			// the current Ratio.
			zoomTween.Kill (false);
		}
		// Cycles 1, 2, 3, 4, 1; a larger factor raises Ratio and shrinks distances, zooming the
		// map out.
		scaleFactor++;
		if (scaleFactor > 4) {
			scaleFactor = 1f;
		}
		zoomTween = DOTween.To (() => Ratio, x => Ratio = x, InitRatio * scaleFactor, 0.5f);
		if (ZoomText != null) {
			ZoomText.text = "x" + scaleFactor;
		}
	}
}

public class Blip : MonoBehaviour {
	public Vector3 WorldPosition;
	public string MarkID = string.Empty;
}
