/*
 * Turns touch drags into a spin about the Y axis for every object in Targets. Drag events add to a
 * force vector. Update then rotates each target by force.x degrees and decays the force, so the
 * spin continues and fades after the finger lifts. Touch and release also raise their UnityEvents.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class CameraTouchPanel : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    public GameObject[] Targets;
    public float Drag = 0.98f;
    public float Multiplier = 1f;
    public UnityEvent OnTouch;
    public UnityEvent OnRelease;

    private Vector2 force = new Vector2();
    private Vector2 origin;

    private bool isDragging;

    public void OnDrag(PointerEventData eventData)
    {
        // Only the x component of force is used later, so vertical drags build up force but never
        // rotate anything.
        force += eventData.delta * Time.deltaTime * Multiplier;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        origin = eventData.position;
        isDragging = true;

        if (OnTouch != null)
            OnTouch.Invoke();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDragging = false;

        if (OnRelease != null)
            OnRelease.Invoke();
    }

    private void Update()
    {
        // The decay is applied per frame, not per second: at 0.98, about 30% of the force is left
        // after 60 frames.
        force *= Drag;

        foreach (GameObject target in Targets)
        {
            target.transform.Rotate(0f, force.x, 0f);
        }
    }   
}
