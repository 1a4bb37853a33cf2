using UnityEngine;

public class PlayerAnimationControllerScript : MonoBehaviour
{
    private RaycastHit hit;
    private int layerName;
    public static float gloveDistance;
    // to determine the test is till playing or not
    private int frameCount = 0;
    private playerAnimation pAnimation;

    // Use this for initialization
    void Start()
    {
        layerName = LayerMask.NameToLayer("Enemy");
        pAnimation = transform.root.gameObject.GetComponent<playerAnimation>();
    }

    void LateUpdate()
    {
        frameCount++;
        // The sphere cast runs on every 16th frame only, to keep physics queries off most frames.
        if (frameCount > 15)
        {
            frameCount = 0;
			// Hits only layers 13, 15 and 16; the Enemy layer test below can only pass if Enemy is
			// one of them.
			int layerMask = (1 << 13) | (1 << 15) | (1 << 16);
            RaycastHit hit;
            // checking if the game is still going or not
            if (GameConstants.winStatus == GameConstants.WinStatus.NONE && GameObject.FindGameObjectWithTag("HUD") !=null)
            {
				// A 0.75 radius sphere swept forward with no range limit, so any target straight
				// ahead updates gloveDistance.
				if (Physics.SphereCast(transform.position, 0.75f, transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, layerMask))
                {
                    gloveDistance = hit.distance;
					//if the player hits the enemy
					if (hit.transform.gameObject.layer ==  layerName)
					{
						// Within 0.2 units of an enemy the player drops to idle instead of walking
						// through.
						if (hit.distance < 0.2f) {
							pAnimation.playIdleAnimation (); 
                        }                        
                    }
                }

            }
        }
    }
}
