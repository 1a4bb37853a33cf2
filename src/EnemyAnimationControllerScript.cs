using UnityEngine;

public class EnemyAnimationControllerScript : MonoBehaviour
{
	private RaycastHit hit;
	public int minLayerMask = 11;
	public int maxLayerMask = 12;

	private int layerName;
    public static float gloveDistance;
    // to determine the test is till playing or not
    private int frameCount = 0;
    private AiAnimation aiAnimation;

    // Use this for initialization
    void Start()
	{

       // Resolved by name each start; if no layer is named Player this returns -1.
       layerName = LayerMask.NameToLayer("Player");
       aiAnimation = transform.root.gameObject.GetComponent<AiAnimation>();
    }
    float tt;
}
