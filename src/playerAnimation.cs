using UnityEngine;

/// <summary>
/// Drives the own fighter's Animator parameters for get-up and idle.
/// </summary>
public class playerAnimation : MonoBehaviour
{
	public static playerAnimation Share;
	Animator anim;

	void Awake()
	{
		Share = this;
		anim = GetComponent<Animator>();
	}

	Animator GetAnimator()
	{
		if (anim == null)
		{
			anim = GetComponent<Animator>();
			if (anim == null)
				anim = GetComponentInChildren<Animator>();
		}
		return anim;
	}

	/// <summary>
	/// Ends the get-up once its clip has played.
	/// </summary>
	public void stopGetUp()
	{
		GetAnimator().SetBool("GetUp", false);
	}

	/// <summary>
	/// Stops walking and returns to idle.
	/// </summary>
	public void playIdleAnimation()
	{
		Animator animator = GetAnimator();
		animator.SetBool("Walking", false);
		animator.SetTrigger("Idle");
	}
}
