 /*
  * Lets a touch drag rotate the AutoCam target directly, and hands control back to AutoCam after
  * the touch ends. OnDrag stores a frame-scaled delta. FixedUpdate applies that delta once as yaw
  * and pitch and then clears it. Pressing disables AutoCam and cancels any pending re-enable.
  * Releasing schedules AutoCam to switch back on after one second.
  */
 using DG.Tweening;
 using UnityStandardAssets.Cameras;
using UnityEngine;
using UnityEngine.EventSystems;
 
 public class CameraTouch : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
 {
     public float drag = 50;
     public float multiplier = 10;
     public AutoCam CamTarget;
     public float XdragMultiplier = 0.3f;

     private Vector2 force = new Vector2();
     private Vector2 origin;
     private Quaternion rotation = Quaternion.identity;
     private bool isDragging;
     private Vector2 delta;

     Quaternion _initialRot = Quaternion.identity;
     const float _maxDisplacementFactor = 0.5f;
     public const float _maxAngle = 179f;
  const float _turnSpeed = 360f;

    public float _maxDisplacement = 0;
     float AngleXdrag;
     Tween tween;
     void Awake()
     {
        
     }

     void FixedUpdate()
     {
         if (!isDragging) return;

         // The drag's y becomes pitch and its x becomes yaw. Both are inverted through
         // Quaternion.Inverse when applied.
         float vert = -delta.y;
         Quaternion targetRot = Quaternion.Euler(vert, 0, 0); 
         // This is the cosine between the target's current up and the up of a pure pitch by vert.
         // At 0.5 or below (about 60° apart) the pitch is dropped and only yaw is applied.
         float dot = Vector3.Dot(CamTarget.transform.rotation*Vector3.up, targetRot* Vector3.up);
         vert = dot > _maxDisplacementFactor ?vert : 0;
         CamTarget.transform.rotation *= Quaternion.Inverse(Quaternion.Euler(vert, -delta.x, 0));
         // The delta is cleared here so one drag event rotates the camera only once, even across
         // several physics steps.
         delta = Vector2.zero;
     
         
 
     } 

     
     public void OnDrag(PointerEventData eventData)
     {
        
         delta = eventData.delta * Time.deltaTime * multiplier;
     }

 

     public void OnPointerDown(PointerEventData eventData)
     {
         isDragging = true;
         CamTarget.enabled = false;
         // Stops a pending re-enable from an earlier release, so AutoCam cannot switch back on in
         // the middle of a new drag.
         tween.Kill();
     }

     public void OnPointerUp(PointerEventData eventData)
     {
         isDragging = false;
         AngleXdrag = 0;
         tween = DOVirtual.DelayedCall(1,()=> CamTarget.enabled = true);
     }

     public Quaternion GetRotation()
     {
         // Each call shrinks force by the fraction drag × deltaTime, e.g. drag 50 at 0.01 s halves
         // it. The remaining x is then subtracted from the current yaw.
         force -= force * (drag * Time.deltaTime);
         rotation = Quaternion.Euler(0, -force.x + rotation.eulerAngles.y, 0);
         return rotation;
     } 
 }
