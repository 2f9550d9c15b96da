/*
 * Keeps this transform at Target's position and turns it by pointer drags through the event
 * system. When no drag is active, Update rotates it back toward its starting local rotation at
 * 360° per second. The interface method OnDrag(PointerEventData) forwards to the BaseEventData
 * overload, which does the rotation.
 */
using UnityEngine;
using UnityEngine.EventSystems;


	public class OrbitCamera: MonoBehaviour, IDragHandler
	{
		private const float _maxDisplacementFactor = 0.5f;
		private const float _maxAngle = 179f;
		private const float _turnSpeed = 360f;

		public Transform Target;

/// <summary>
/// Holds the latest drag offset in pixels, and then in degrees after the mapping in OnDrag.
/// </summary>
private Vector2 delta;

		private float _maxDisplacement;
		private bool isDragging;
		public bool AutoTargetPlayer = true;
		private Quaternion _initialRot = Quaternion.identity;

		void Start ()
		{
			_maxDisplacement = Screen.height * _maxDisplacementFactor;
			_initialRot = transform.localRotation;
		}

		/// <summary>
		/// Runs in the editor whenever inspector values change; it throws if nothing is tagged
		/// Player.
		/// </summary>
		void OnValidate ()
		{
			if (AutoTargetPlayer) {
				Target = GameObject.FindGameObjectWithTag ("Player").transform;
			}
		}

		void Update ()
		{
			transform.position = Target.position;
			if (!isDragging) {
				transform.localRotation = Quaternion.RotateTowards (transform.localRotation, _initialRot, _turnSpeed * Time.deltaTime);
			}
		}
		
		public void OnBeginDrag (BaseEventData evt)
		{
			isDragging = true;
		}

		public void OnDrag (BaseEventData evt)
		{
			Debug.Log("werkt");
			PointerEventData pevt = (PointerEventData)evt;

			// Measured as press position minus current position, so a drag to the right gives
			// negative x and turns the other way from the pointer.
			delta = pevt.pressPosition - pevt.position;

			
			// With a screen height of 1000 the range is ±500 px; an offset of 250 gives
			// InverseLerp 0.75 and Lerp 89.5°. Offsets past the range clamp at ±179°.
			delta.x = Mathf.InverseLerp (-_maxDisplacement, _maxDisplacement, delta.x);
			delta.y = Mathf.InverseLerp (-_maxDisplacement, _maxDisplacement, delta.y);
			
			delta.x = Mathf.Lerp (-_maxAngle, _maxAngle, delta.x);
			delta.y = Mathf.Lerp (-_maxAngle, _maxAngle, delta.y);

			// Built from the starting rotation each call, so drags do not add up.
			transform.localRotation = _initialRot * Quaternion.Euler (-delta.y, delta.x, 0);
		}

		public void OnEndDrag (BaseEventData evt)
		{
			Debug.Log("werkt");
			isDragging = false;
		}

		public void OnDrag(PointerEventData eventData){
			OnDrag ((BaseEventData)eventData);
		}
	}
