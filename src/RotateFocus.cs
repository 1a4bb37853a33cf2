using UnityEngine;

public class RotateFocus : MonoBehaviour {

    private Vector3 target;
    public float speed;

    // Use this for initialization
    void Start ()
    {
        target = new Vector3(0, 320, 0);

        iTween.RotateTo(this.gameObject, iTween.Hash(
            "rotation", target,
            "easetype", iTween.EaseType.easeInOutSine,
            "time", 5f
            ));
    }
	
	// Update is called once per frame
	void Update ()
    {
        // This overwrites the iTween rotation every frame, swinging between 0 and 90 degrees on Y.
        transform.rotation = Quaternion.Euler(0, Mathf.PingPong(Time.time * speed, 90), 0);
    }
}//end class
