/*
 * On state exit, sets the animator integer firstState randomly to 0 or 1.
 */
using UnityEngine;

public class WelcomeBabes : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetInteger("firstState", Random.Range(0, 2));
    }
}
