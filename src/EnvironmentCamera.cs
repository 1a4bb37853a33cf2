/*
 * Moves the camera toward a target while a beard, hair or moustache edit menu is open, and
 * otherwise eases it back to the position and angles it had at start. Update fixes the rotation
 * every frame before LateUpdate runs, so in the menu branch the offset direction always comes from
 * that fixed rotation, not from the target's yaw.
 */
using UnityEngine;

public class EnvironmentCamera : MonoBehaviour {

    public Transform target;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    public bool shouldTrack;

    private Vector3 initialCameraPosition;
    private Vector3 initialCameraAngles;


    void LateUpdate()
    {

        if (editPlayerMenuListener.customMenuState == editPlayerMenuListener.customPlayerMenuState.BEARD_MENU ||
            editPlayerMenuListener.customMenuState == editPlayerMenuListener.customPlayerMenuState.HAIR_MENU ||
            editPlayerMenuListener.customMenuState == editPlayerMenuListener.customPlayerMenuState.MOUSTACHE_MENU)
        {
            // Calculate the current rotation angles
            float wantedRotationAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + height;

            float currentHeight = transform.position.y;

            // Because Update has just set the rotation to (0, -168, -3), these angles are that
            // fixed rotation, not the one LookAt left last frame.
            Vector3 currentEulerRot = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z);

            // Damp the height
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

            // Convert the angle into a rotation
            Quaternion currentRotation = Quaternion.Euler(currentEulerRot.x, currentEulerRot.y, currentEulerRot.z);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            transform.position -= currentRotation * Vector3.forward * distance;

            // Set the height of the camera
            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

            // Always look at the target
            transform.LookAt(target, Vector3.up);
        }
        else
        {
            // Only the position is eased; the rotation jumps straight to the start angles, which
            // overrides the fixed rotation Update set this frame.
            transform.position = Vector3.Lerp(this.gameObject.transform.position, initialCameraPosition, heightDamping * Time.deltaTime);
            transform.rotation = Quaternion.Euler(initialCameraAngles.x, initialCameraAngles.y, initialCameraAngles.z);
        }
    }

    void Start()
    {
        // Start runs before the first Update, so these are the scene's own transform values.
        initialCameraPosition = this.gameObject.transform.position;
        initialCameraAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z);
    }

    void Update()
    {
        this.gameObject.transform.rotation = Quaternion.Euler(0, -168, -3);
    }
}
