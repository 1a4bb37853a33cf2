using UnityEngine;
using DG.Tweening;

/// <summary>
/// Third-person follow camera whose LateUpdate picks a focus transform from
/// LevelManager.cameraState and eases toward it through smoothFollow.
/// </summary>
public class CameraScript : MonoBehaviour
{
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
    public Transform substitutionTarget;

#region player_vars

    private bool nullTarget = true;
    private bool isDead;

    /// <summary>
    /// Round-break budget, spent at 15 per second, so the camera holds on the enemy for about 6.7
    /// seconds before switching to ownPlayer.
    /// </summary>
    private float countTimer = 100.0f;

    public GameObject[] reservedCamera;
    private GameObject[] childrenGO;
    private int ii;

    /// <summary>
    /// Distance actually applied behind the target; it chases the requested distance so zoom
    /// changes ease in instead of snapping.
    /// </summary>
    private float currentDistance;
#endregion
    
#region shared_vaiables

    public bool shouldTrack;
    public Transform enemyPlayer;
    public Transform ownPlayer;

    public Transform centralPath;

    public Transform movementFocus;

    public Transform chairFocus;

    public float defaultHeight;
    public float defaultDistance;

    public float heightInSub;
    public float distanceInSub;

    public string cameraState;
#endregion

/// <summary>
/// Only the first CameraScript to run Start claims this; later copies keep running but are not
/// reachable through it.
/// </summary>
public static CameraScript instance;

    private float Distance;

    //CameraScript instance code 
	void Start()
	{
		if (instance == null)
		{
			instance = this;
		}

        // This value is overwritten at the end of Start, so only the inspector distance is kept as
        // the default.
        defaultDistance = Vector3.Distance(LevelManager.instance.player.transform.position, LevelManager.instance.enemy.transform.position);
		
		//Implementing chairFocus
		if (chairFocus == null && PickupItemsContainer.instance.isChairAllowed)
		{
            // Assumes the first object tagged PickUp has a child; the chair focus is its first
            // child.
            chairFocus = GameObject.FindGameObjectWithTag("PickUp").transform.GetChild(0).transform;
		}
		// capture camera focus if game has started
        if(isGameStarted){
		    target = GameObject.FindGameObjectWithTag("PlayerCamerFocus").transform;
		    ownPlayer = target.transform;
        }
		
		// Filled only once in Start, so focus objects spawned later are not in this array.
		reservedCamera = GameObject.FindGameObjectsWithTag("PlayerCamerFocus");

        // Backuping values
        defaultDistance = distance;
        defaultHeight = height;
    }

    // hierarchy search method
    Transform SearchHierarchyForBone(Transform current, string name)
    {
        // Check if the current bone is the one we're looking for, if we return it
        if (current.name == name) return current;
        // Search through the children bones for the bone we're looking for.
        for (int i = 0; i < current.childCount; ++i)
        {
            // The recursive step; we call SearchHierarchyForBone with the child bone that we're iterating
            Transform found = SearchHierarchyForBone(current.GetChild(i), name);
            // If we found the bone in the child hierarchy, return it.
            if (found != null) return found;
        }
        // Bone wasn't found, return null
        return null;
    }
    /// <summary>
    /// Re-reads both focus objects by tag; a missing tag leaves that field at its previous value.
    /// </summary>
    public void GetPlayerAndEnemy()
    {
        if (GameObject.FindGameObjectWithTag("PlayerCamerFocus"))
        {
            target = GameObject.FindGameObjectWithTag("PlayerCamerFocus").transform;
            nullTarget = false;
            
            // Snaps movementFocus onto the new target so Movement_Focus does not start with a
            // jump.
            movementFocus.transform.position = target.transform.position;
            movementFocus.transform.rotation = target.transform.rotation;
        }
        if (GameObject.FindGameObjectWithTag("EnemyCameraFocus"))
        {
            enemyPlayer = GameObject.FindGameObjectWithTag("EnemyCameraFocus").transform;
        }
    }
    public void AssignGameobject(Transform obj){
        chairFocus = obj;
    }
	void LateUpdate()
	{
        // Picks up the player focus once it is spawned, since it may not exist when Start runs.
        if(nullTarget && GameObject.FindGameObjectWithTag("PlayerCamerFocus")){
            target = GameObject.FindGameObjectWithTag("PlayerCamerFocus").transform;
            nullTarget = false;
        }
        // During a substitution the camera follows substitutionTarget and skips the tag-based
        // refresh below.
        if (GameConstants.isSubsituted || (ActionSwipeListener.instance && ActionSwipeListener.instance.isSubstitutionTriggered))
        {
            target = substitutionTarget;
        }
        else {
            if (GameObject.FindGameObjectWithTag("PlayerCamerFocus"))
            {
                target = GameObject.FindGameObjectWithTag("PlayerCamerFocus").transform;
            }
            if(GameConstants.mode == GameConstants.GameMode.TUTORIAL){
		        GetPlayerAndEnemy();
            }
            if(isGameStarted){
                if(target == null || enemyPlayer ==null){
                    GetPlayerAndEnemy();
                }
                // A focus transform that lost its tag belongs to a swapped-out fighter, so both
                // are fetched again.
                // Either may still be missing after the fetch above; smoothFollow then waits.
                if(target != null && enemyPlayer != null && (target.gameObject.tag!="PlayerCamerFocus" || enemyPlayer.gameObject.tag !="EnemyCameraFocus")){
                    GetPlayerAndEnemy();
                }
                if(target != null && (!target.root.gameObject.activeInHierarchy||target.root.gameObject == null)){
                    GetPlayerAndEnemy();
                }
            }
        }

        #region substituetion
        // Substitution and weapon flags override the state each frame, and Chair_Focus, checked
        // last, wins over the others.
        if (GameConstants.substitueInProgress)
        {
            LevelManager.cameraState = LevelManager.GameCameraState.OWN_FOCUS;
        }
        else if (GameConstants.enemyInSubstitute)
        {
            LevelManager.cameraState = LevelManager.GameCameraState.ENEMY_FOCUS;
        }
        #endregion

        #region weapons
        if (GameConstants.enemyCanAttackWithWeapon)
        {
            LevelManager.cameraState = LevelManager.GameCameraState.ENEMY_FOCUS;
        }
        // focus on weapon
        if (ChairController._instance.focusWeapon||AiWeaponController._instance.focusWeapon)
        {
            LevelManager.cameraState = LevelManager.GameCameraState.Chair_Focus;
        }
        #endregion

        cameraState = LevelManager.cameraState.ToString();
        // Outside a round break the enemy hold is refilled for the next one.
        if (LevelManager.cameraState != LevelManager.GameCameraState.ROUND_BREAK)
            countTimer = 100.0f;

        // PLAYING lasts one frame and then becomes OWN_FOCUS.
        switch (LevelManager.cameraState)
		{
			case LevelManager.GameCameraState.PLAYING:
				LevelManager.cameraState = LevelManager.GameCameraState.OWN_FOCUS;
				break;
			
			case LevelManager.GameCameraState.OWN_FOCUS:

                if (GameConstants.enemyInSubstitute || GameConstants.substitueInProgress)
                {
                    // Distance and height change by 1 per frame, not per second, so the zoom speed
                    // depends on frame rate; smoothFollow's currentDistance then eases the distance.
                    if(distance<distanceInSub){
                        distance += 1;
                    }
                    if(height<heightInSub){
                        height += 1;
                    }
                    smoothFollow(target, distance, height, heightDamping, rotationDamping);
                }
                else {
                    if(distance>defaultDistance){
                        distance -= 1;
                    }
                    if(height>defaultHeight){
                        height -= 1;
                    }
                    smoothFollow(target, distance, height, heightDamping, rotationDamping);
                }
				break;
			
			case LevelManager.GameCameraState.ENEMY_FOCUS:
				if(enemyPlayer == null){
                    enemyPlayer = GameObject.FindGameObjectWithTag("EnemyCameraFocus").transform;
				}
                if (GameConstants.enemyInSubstitute || GameConstants.substitueInProgress)
                {
                    if(distance<distanceInSub){
                        distance += 1;
                    }
                    if(height<heightInSub){
                        height += 1;
                    }
                    smoothFollow(enemyPlayer, distance, height, heightDamping, rotationDamping);
                }
                else
                {
                    if(distance>defaultDistance){
                        distance -= 1;
                    }
                    if(height>defaultHeight){
                        height -= 1;
                    }
                    smoothFollow(enemyPlayer, distance, height, heightDamping, rotationDamping);
                }
                break;
			
			case LevelManager.GameCameraState.FAR_FOCUS:
                smoothFollow(centralPath, 6.5f, height, heightDamping, rotationDamping);
                break;
			
			case LevelManager.GameCameraState.NEAR_FOCUS:
                smoothFollow(centralPath, 5.0f, height, heightDamping, rotationDamping);
                break;
			
			case LevelManager.GameCameraState.Movement_Focus:
				smoothFollow(movementFocus, 5.0f, height, heightDamping, rotationDamping);
				break;
			
			case LevelManager.GameCameraState.Chair_Focus:
				smoothFollow(chairFocus, 5.0f, height, heightDamping, rotationDamping);
				break;
			
			case LevelManager.GameCameraState.ROUND_BREAK:
				// Follows the enemy while countTimer is positive, then ownPlayer.
				if (countTimer > 0.0f)
				{
					if (enemyPlayer == null)
					{
						enemyPlayer = GameObject.FindGameObjectWithTag("EnemyCameraFocus").transform;
					}
					smoothFollow(enemyPlayer, distance - 0.58f, height + 1.1f, heightDamping, rotationDamping);

					countTimer -= 15.0f * Time.deltaTime;
				}
				else
				{
					smoothFollow(ownPlayer, distance - 0.58f, height + 1.1f, heightDamping, rotationDamping);
				}
				break;
			
			// Shows one frame on the own player, then hands over to ENEMY_FOCUS.
			case LevelManager.GameCameraState.OWN_DEATH:
				smoothFollow(target, distance, height, heightDamping, rotationDamping);
				LevelManager.cameraState = LevelManager.GameCameraState.ENEMY_FOCUS;
				enableTweenerOnTargets();
				break;
			
			case LevelManager.GameCameraState.ENEMY_DEATH:
				if (enemyPlayer == null)
				{
					enemyPlayer = GameObject.FindGameObjectWithTag("EnemyCameraFocus").transform;
				}
				smoothFollow(enemyPlayer, 4, height, heightDamping, rotationDamping);
				// Slow motion: timeScale falls by 0.5 per scaled second until it reaches 0.1, then
				// resets to 1 and returns to OWN_FOCUS. The fall slows down as timeScale shrinks,
				// because deltaTime is scaled too.
				if (Time.timeScale > 0.1f)
				{
					Time.timeScale -= 0.5f * Time.deltaTime;
				}
				else
				{
					Time.timeScale = 1;
					LevelManager.cameraState = LevelManager.GameCameraState.OWN_FOCUS;
				}
				enableTweenerOnTargets();
				break;
		}
	}

	/// <summary>
	/// Puts the camera currentDistance units behind the target along its yaw, with damped yaw and height,
	/// and looks at it. A null enemyPlayer also stops following once the game has started.
	/// </summary>
	void smoothFollow(Transform target, float distance, float height, float heightDamping, float rotationDamping)
	{
        if (target == null || enemyPlayer == null)
        {
            if (isGameStarted)
            {
                GetPlayerAndEnemy();
                if (target == null || enemyPlayer == null)
                {
                    return;
                }
            }
			
        }

        // Calculate the current rotation angles
        float wantedRotationAngle = target.eulerAngles.y;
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
        // Grows at 5 per second and shrinks at 2 per second. Within the band from distance to
        // distance plus 0.5 it snaps to distance.
        if(currentDistance<distance){
            currentDistance += Time.deltaTime * 5;
        }
        else if(currentDistance>(distance+0.5f)){
            currentDistance -= Time.deltaTime * 2;
        }
        else {
            currentDistance=distance;
        }

        transform.position -= currentRotation * Vector3.forward * currentDistance;
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

		// Always look at the target
		transform.LookAt(target, Vector3.up);
	}

	/// <summary>
	/// Runs only once per CameraScript, because isDead latches. It expects target, enemyPlayer and
	/// ownPlayer to be set.
	/// </summary>
	public void enableTweenerOnTargets()
	{

		if (!isDead)
		{
            if (target.GetComponent<TweenRotation>() != null)
            {
                target.GetComponent<TweenRotation>().enabled = true;
            }
            if (enemyPlayer.GetComponent<TweenRotation>() != null)
            {
                enemyPlayer.GetComponent<TweenRotation>().enabled = true;
            }
            if (ownPlayer.GetComponent<TweenRotation>() != null)
            {
                ownPlayer.GetComponent<TweenRotation>().enabled = true;
            }
            isDead = true;
		}

	}

    public static bool isGameStarted = false;
}
