/*
 * Third-person camera for the entrance sequence. It follows the player's focus object until
 * EntranceMover sets isEnemyActive, and the enemy's focus after that. LateUpdate first settles
 * which transform to track and what distance and height to use, then acts on
 * LevelManager.cameraState, and smoothFollow places the camera. While changeDistance is set, the
 * tracked object's TweenRotation endpoints are rewritten each frame and distance and height ramp
 * toward Distance_2nd. Clearing it snaps both back to the values captured in Start.
 */
using UnityEngine;

public class EntranceCamera : MonoBehaviour {

    public Transform target;
    /// <summary>
    /// Persists across frames and across target switches. It starts at 0, so the camera begins at
    /// the target and eases out to distance.
    /// </summary>
    float currentDistance;
    public bool shouldTrack;
    public Transform enemyPlayer;
    public Transform ownPlayer;
    public Transform centralPath;

    public bool isEnemyActive;

    /// <summary>
    /// Holds the first EntranceCamera to run Start; EntranceMover sets isEnemyActive through it.
    /// </summary>
    public static EntranceCamera instance;

    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    float countTimer = 100f;
    /// <summary>
    /// Upper bound of the ramp in LateUpdate. With the default values, distance (10) is already
    /// above it, so no ramp happens unless one of the two is changed.
    /// </summary>
    public float Distance_2nd = -10f;
    /// <summary>
    /// Copies of distance and height taken in Start; LateUpdate restores them on every frame that
    /// changeDistance is false.
    /// </summary>
    public float defaultDistance;
    public float defaultHeight;
    public bool changeDistance;
    Vector3 toRotation;
    Vector3 fromRotation;
    void Start() {

        if (instance == null) {

            instance = this;
        }

        defaultDistance = distance;
        defaultHeight = height;

        // Must run before LateUpdate uses target. The focus object's yaw is forced to -170 before
        // it is stored as ownPlayer.
        target = GameObject.FindGameObjectWithTag("EntrancePlayerFocus").transform;
        target.transform.localEulerAngles = new Vector3(target.transform.localEulerAngles.x, -170, target.transform.localEulerAngles.z);
        ownPlayer = target.transform;
    }

    /// <summary>
    /// Latches changeDistance on; nothing in this class turns it off again.
    /// </summary>
    public void ChangeTheDistance() {
        changeDistance = true;
    }

    void LateUpdate() {
        if (!isEnemyActive) {
            // Re-acquires a target by a second tag when none is set.
            if (target == null) {

                target = GameObject.FindGameObjectWithTag("PlayerCamerFocus").transform;
            }
            if (changeDistance) {
                fromRotation = target.gameObject.GetComponent<TweenRotation>().from;
                toRotation = target.gameObject.GetComponent<TweenRotation>().to;
                // Only the yaw of each TweenRotation endpoint changes (from 90, to -110); x and z
                // keep the tween's own values. This runs on every frame that changeDistance holds.
                fromRotation = new Vector3(fromRotation.x, 90f, fromRotation.z);
                toRotation = new Vector3(toRotation.x, -110f, toRotation.z);
                target.gameObject.GetComponent<TweenRotation>().from = fromRotation;
                target.gameObject.GetComponent<TweenRotation>().to = toRotation;
                // Distance rises by 0.5 per frame from defaultDistance until it reaches
                // Distance_2nd; one already at or past it stays where it is.
                if (distance < Distance_2nd) {
                    // For example, with distance 10 and Distance_2nd 12 the values go 10.5, 11,
                    // 11.5, 12 over four frames, and height rises by 0.08. The pace depends on
                    // frame rate, not on time.
                    distance += 0.5f;
                    height += 0.02f;
                }

            } else {
                // A change back to the defaults takes effect at once, but smoothFollow still eases
                // the camera toward it through currentDistance.
                distance = defaultDistance;
                height = defaultHeight;
            }
        } else if (isEnemyActive) {
            if (enemyPlayer == null) {

                enemyPlayer = GameObject.FindGameObjectWithTag("EntranceEnemyFocus").transform;
            }
            if (changeDistance) {
                fromRotation = enemyPlayer.gameObject.GetComponent<TweenRotation>().from;
                toRotation = enemyPlayer.gameObject.GetComponent<TweenRotation>().to;
                fromRotation = new Vector3(fromRotation.x, 90f, fromRotation.z);
                toRotation = new Vector3(toRotation.x, -110f, toRotation.z);
                enemyPlayer.gameObject.GetComponent<TweenRotation>().from = fromRotation;
                enemyPlayer.gameObject.GetComponent<TweenRotation>().to = toRotation;
                if (distance < Distance_2nd) {
                    distance += 0.5f;
                    height += 0.02f;
                }

            } else {
                distance = defaultDistance;
                height = defaultHeight;
            }
        }
        switch (LevelManager.cameraState) {
            case (LevelManager.GameCameraState.PLAYING):
                // PLAYING is turned into OWN_FOCUS here, so following starts on the next
                // LateUpdate.
                LevelManager.cameraState = LevelManager.GameCameraState.OWN_FOCUS;
                break;
            case (LevelManager.GameCameraState.OWN_FOCUS):
                // Follows whichever side is active, using the ramped distance and height.
                smoothFollow(isEnemyActive ? enemyPlayer : target, distance, height, heightDamping, rotationDamping);
                break;
            case (LevelManager.GameCameraState.ENEMY_FOCUS):
                if (enemyPlayer == null) {

                    enemyPlayer = GameObject.FindGameObjectWithTag("EntranceEnemyFocus").transform;
                }
                if (enemyPlayer != null) {
                    // Uses a fixed distance of 4. The parameters of smoothFollow shadow the
                    // fields, so the distance field keeps its value. Going from 10 to 4,
                    // currentDistance shrinks at 2 units/s down to 4.5, which takes about 2.75 s,
                    // and then snaps to 4.
                    smoothFollow(enemyPlayer, 4, height, heightDamping, rotationDamping);

                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Damped follow: yaw and height ease toward the target at rotationDamping and heightDamping
    /// per second, while the pull-back distance is eased separately through currentDistance.
    /// </summary>
    void smoothFollow(Transform target, float distance, float height, float heightDamping, float rotationDamping) {
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // The lerp factor is a rate, not a fraction: with rotationDamping 3 at 60 fps, each frame
        // closes 5% of the remaining angle. LerpAngle goes the short way around 360 degrees.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Starts from the target, then steps back along the eased yaw, and finally overrides y
        // with the eased height.
        transform.position = target.position;

        // currentDistance grows at 5 units/s until it reaches distance, shrinks at 2 units/s if more than
        // 0.5 over, and inside that band snaps to distance; e.g. from 0 to 10 takes about 2 s.
        if (currentDistance < distance) {
            currentDistance += Time.deltaTime * 5;
        } else if (currentDistance > distance + 0.5f) {
            currentDistance -= Time.deltaTime * 2;
        } else {
            currentDistance = distance;
        }

        transform.position -= currentRotation * Vector3.forward * currentDistance;
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
        // The pitch comes only from this aim, because currentRotation has no x tilt.
        transform.LookAt(target, Vector3.up);
    }
}
