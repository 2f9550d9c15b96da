using UnityEngine;

public class WheelEvent : StateMachineBehaviour
{
    public GameObject wheels;

    public bool isRetracting;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        wheels = GameObject.Find("Visual models").GetComponentInChildren<GearAnimation>().wheels;
        if (isRetracting)
        {
            wheels.SetActive(false);
        } else
        {
            wheels.SetActive(true);
        }
        GameObject.Find("Visual models").GetComponentInChildren<SoundManager>().Gear();
    }
}
