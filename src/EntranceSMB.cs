/*
 * Animator state behaviour that, each time its state is entered, sets BlendValue to a random whole
 * number from 0 to 6.
 */
using UnityEngine;

public class EntranceSMB : StateMachineBehaviour {
    private Animator anim;
    private float timeStarted;
    private bool countStarted;
    private float myTime;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	   int minActionBlend = 0, maxActionBlend = 6;
       int randomBlend = Random.Range(minActionBlend, maxActionBlend + 1);
       animator.SetFloat("BlendValue", randomBlend);
	   
    
	}

    /// <summary>
    /// myTime accumulates frame time across calls; once it passes 5 s, every further call runs
    /// ChangeState.
    /// </summary>
    void CountTime()
    {
        timeStarted = Time.timeSinceLevelLoad;
        myTime += Time.deltaTime;
        if (myTime > 5)
        {
			ChangeState();
        }
    }
    void ChangeState()
    {
        anim.SetBool("Walking",true);
		// The integer max is exclusive, so the walk blend is 0 or 1.
		int minWalkBlend = 0, maxWalkBlend = 2;

        int randomBlend = Random.Range(minWalkBlend, maxWalkBlend);
        anim.SetFloat("BlendValue", randomBlend);
    }
}
