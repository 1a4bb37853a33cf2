using UnityEngine;

public class ItemTest : MonoBehaviour {

    public Rigidbody rigidBody;
    public float forceToThrow;
    public GameObject throwAt;

    Vector3 originPosition;

    public float distanceFromObject;

	// Use this for initialization
	void Start () {
        originPosition = transform.position;
        rigidBody = GetComponent<Rigidbody>();
    }

    //We are going to set it going in this direction with a certian amount of force
    public void Attack()
    {
        // Gravity and non-kinematic must be set before AddForce, because a kinematic body ignores
        // forces.
        rigidBody.useGravity = true;
        rigidBody.isKinematic = false;
        rigidBody.AddForce(transform.forward * forceToThrow);
    }

    //Reset the weapon
    public void ResetWeapon()
    {
        // Going kinematic stops the body moving, so the reset position and aim hold until the next
        // throw.
        rigidBody.isKinematic = true;
        transform.position = originPosition;
        transform.LookAt(throwAt.transform.position);
    }

	// Update is called once per frame
	void Update () {
        // This needs throwAt to be assigned, and it is recomputed every frame.
        distanceFromObject = Vector3.Distance(transform.position, throwAt.transform.position);
	}
}
