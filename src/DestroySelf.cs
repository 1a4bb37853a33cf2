using UnityEngine;

/// <summary>
/// Removes its GameObject as soon as it starts.
/// </summary>
public class DestroySelf : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Debug.Log("Object to destroy: " + gameObject.name);
        Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    
}
