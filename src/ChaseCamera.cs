/*
 * Each frame copies the main camera's yaw and local position onto this object, keeping it level,
 * and picks up a new main camera once the old one is gone.
 */
using UnityEngine;

public class ChaseCamera : MonoBehaviour {

    public GameObject mainCamera;

    void Start()
    {
        mainCamera = Camera.main.transform.gameObject;
    }

    void Update()
    {
        if (mainCamera != null)
        {
            transform.localEulerAngles = new Vector3(0, mainCamera.transform.localEulerAngles.y, 0);
            transform.localPosition = mainCamera.transform.localPosition;
        }
        else if (Camera.main != null)
        {
            // Waits until a main camera exists.
            mainCamera = Camera.main.transform.gameObject;
        }
    }
}
