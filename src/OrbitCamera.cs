using UnityEngine;
using UnityEngine.EventSystems;


	public class OrbitCamera: MonoBehaviour, IDragHandler
	{
		private const float _maxDisplacementFactor = 0.5f;
		private const float _maxAngle = 179f;
		private const float _turnSpeed = 360f;

		public Transform Target;

private Vector2 delta;

		private float _maxDisplacement;
		private bool isDragging;
		public bool AutoTargetPlayer = true;
		private Quaternion _initialRot = Quaternion.identity;

		void Start ()
		{
			_maxDisplacement = Screen.height * _maxDisplacementFactor;
		}

		void OnValidate ()
		{
			if (AutoTargetPlayer) {
				Target = GameObject.FindGameObjectWithTag ("Player").transform;
			}
		}

		void Update ()
		{
			transform.position = Target.position;
		}
		
		public void OnBeginDrag (BaseEventData evt)
		{
			isDragging = true;
		}

		public void OnDrag (BaseEventData evt)
		{
			Debug.Log("werkt");
			PointerEventData pevt = (PointerEventData)evt;

			delta = pevt.pressPosition - pevt.position;

			
			delta.x = Mathf.InverseLerp (-_maxDisplacement, _maxDisplacement, delta.x);
			delta.y = Mathf.InverseLerp (-_maxDisplacement, _maxDisplacement, delta.y);
			
			delta.x = Mathf.Lerp (-_maxAngle, _maxAngle, delta.x);
			delta.y = Mathf.Lerp (-_maxAngle, _maxAngle, delta.y);
		}

		public void OnEndDrag (BaseEventData evt)
		{
			Debug.Log("werkt");
			isDragging = false;
		}

		public void OnDrag(PointerEventData eventData){
		}
	}
