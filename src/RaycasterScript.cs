using UnityEngine;

public class RaycasterScript : MonoBehaviour {

	private RaycastHit hit;
	public int minLayerMask = 11;
	public int maxLayerMask = 12;

	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {





		// With the defaults, a mask of layers 11 and 12.
		int layerMask = (1 << minLayerMask) | (1 << maxLayerMask);
		// checking if the game is still going or not
		if (GameConstants.winStatus == GameConstants.WinStatus.NONE && GameObject.FindGameObjectWithTag("HUD") !=null) {


			RaycastHit hit;
            if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, layerMask))
            {
				
				Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);

				Debug.Log("Did Hit: " + hit.distance);
                //if the hit distance is less than 1 then stop moving
                if (hit.distance < 1)
                {
					Debug.Log("-----------------------Animation is idle_1");

					//play idle_1 animation
					transform.root.gameObject.GetComponent<Animation>().CrossFade("idle_1", 0.0001f);

                }
            }
            else
			{
				Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * 1000, Color.white);
			}
		} else {
			Debug.Log ("Condition false for raycasting ");
		}
		
		
	}

}
