/*
 * Animator state behaviour that calls SecondStep on its ChangeSidePanelScript when the state
 * exits; ChangeSidePanelScript.Start assigns scr.
 */
using UnityEngine;

public class AfterChangeSide : StateMachineBehaviour
{
	public ChangeSidePanelScript scr;
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		scr.SecondStep ();
	}
}
