using UnityEngine;

/// <summary>
/// Holding the a key enables this object's Animator; it is never disabled again here.
/// </summary>
public class StartAnimator : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKey("a"))
        {

            GetComponent<Animator>().enabled = true;
        }

    }

    public static void callAttackMethod()
    {
    }
}
