/*
 * Plays fighter moves from the keyboard by flipping bool parameters on this object's Animator.
 * Each frame, Update checks keys in a fixed priority. It clears the bool of the last move, sets
 * the new one with a BlendValue that picks the variant, and clears it again once the matching
 * state is 80% through.
 */
using UnityEngine;

public class PlayerActionsListener : MonoBehaviour
{
    private Animator animator;
    private string currentAnimation = string.Empty;

    void Start()
    {
        animator = GetComponent<Animator>();
    }
    // Update is called once per frame
    void Update()
    {
        // GetKey is true on every frame the key is held, so holding a key clears and re-sets the
        // bool each frame; only the first held key in this chain counts.
        if (Input.GetKey("a"))
        {
            stopAnimation(currentAnimation);
            currentAnimation = "attack";
            playAnimation(currentAnimation);
            animator.SetFloat("BlendValue", 0.00f);
        }
        else if (Input.GetKey("s"))
        {
            stopAnimation(currentAnimation);
            currentAnimation = "attack";
            playAnimation(currentAnimation);
            animator.SetFloat("BlendValue", 0.166f);
        }
        else if (Input.GetKey("z"))
        {
            stopAnimation(currentAnimation);
            currentAnimation = "attack";
            playAnimation(currentAnimation);
            animator.SetFloat("BlendValue", 0.333f);
        }
        else if (Input.GetKey("x"))
        {
            stopAnimation(currentAnimation);
            currentAnimation = "attack";
            playAnimation(currentAnimation);
            animator.SetFloat("BlendValue", 0.50f);
        }
        else if (Input.GetKey("space"))
        {
            stopAnimation(currentAnimation);
            currentAnimation = "impact";
            playAnimation(currentAnimation);
            animator.SetFloat("BlendValue", 0.66f);
        }
        else if (Input.GetKey("d"))
        {
            stopAnimation(currentAnimation);
            currentAnimation = "dodge";
            playAnimation(currentAnimation);
            animator.SetFloat("BlendValue", 0.66f);
        }
        else if (Input.GetKey("m"))
        {
            // death is set without becoming currentAnimation, so the 80% check below never clears
            // it.
            stopAnimation(currentAnimation);
            playAnimation("death");
        }

         // Reads layer 0. When attack is past 80% of its normalized time, for example 0.85, its
         // bool is cleared so the state machine can leave it.
         AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
        if (state.IsName(currentAnimation) && state.normalizedTime > 0.8f)
        {
            stopAnimation(currentAnimation);
        }
    }

    private void playAnimation(string name)
    {
        animator.SetBool(name, true);
    }

    private void stopAnimation(string name)
    {
        animator.SetBool(name, false);
    }
}
