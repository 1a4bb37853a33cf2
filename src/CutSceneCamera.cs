using UnityEngine;

/// <summary>
/// Cut-scene follow camera driven by a single static state shared by every instance, so setting
/// cameraState anywhere affects all cameras.
/// </summary>
public class CutSceneCamera : MonoBehaviour
{

    public enum GameCameraState
    {
        PLAYING,
        OPPONENT_RECIEVING_UPPER_CUT_RIGHT,
        OPPONENT_RECIEVING_UPPER_CUT_LEFT,
        ENEMY_DEATH,
        OWN_DEATH,
        ENEMY_FOCUS,
        OWN_FOCUS,
        ROUND_BREAK,
        FAR_FOCUS,
        NEAR_FOCUS
    }

    public Transform target;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    private float countTimer = 100.0f;
    private float currentDistance;

    public bool shouldTrack;

    public Transform enemyPlayer;
    public Transform ownPlayer;
    public Transform centralPath;

    public static GameCameraState cameraState;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Runs in LateUpdate so the target has already moved this frame. PLAYING is turned into
    /// OWN_FOCUS on the first frame, and only OWN_FOCUS moves the camera; every other state leaves
    /// it where it is.
    /// </summary>
    void LateUpdate()
    {
        Debug.Log(" camera state is . " + cameraState);
        switch (cameraState)
        {
            case GameCameraState.PLAYING:
                cameraState = GameCameraState.OWN_FOCUS;
                break;
            case GameCameraState.OWN_FOCUS:
                smoothFollow(target, distance, height, heightDamping, rotationDamping);
                break;
        }
    }

    /// <summary>
    /// Orbits behind the target at a damped yaw and height, and eases the back-off distance in and
    /// out to give a push-in shake.
    /// </summary>
    void smoothFollow(Transform target, float distance, float height, float heightDamping, float rotationDamping)
    {
        // Adding 180 places the camera facing the target's front rather than its back.
        float wantedRotationAngle = target.eulerAngles.y + 180;
        float wantedHeight = target.position.y + height;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        // Damp the height  
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        // Convert the angle into a rotation  
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        // Set the position of the camera on the x-z plane to:  
        // distance meters behind the target            

        transform.position = target.position;

        //adding camera shake effect
        if (currentDistance < distance)
        {
            // Grows toward distance at 5 units per second; with distance 10 it reaches full range
            // in about 2 seconds.
            currentDistance += Time.deltaTime * 5;
        }
        else if (currentDistance > (distance + .5f))
        {
            // Shrinks at 2 units per second only when more than half a unit past distance, so
            // values between distance and distance+0.5 snap to distance.
            currentDistance -= Time.deltaTime * 2;
        }
        else
        {
            currentDistance = distance;
        }

        // Steps back from the target along the damped heading by currentDistance, not by
        // distance directly.
        transform.position -= currentRotation * Vector3.forward * currentDistance;

        // Set the height of the camera  

        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        // LookAt runs after the height is set so the final pitch accounts for the raised position.
        transform.LookAt(target, Vector3.up);
    }

}
