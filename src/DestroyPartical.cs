using UnityEngine;

/// <summary>
/// Removes its object half a second after spawn, meant for short-lived particle effects.
/// </summary>
public class DestroyPartical : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Destroy(this.gameObject, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
