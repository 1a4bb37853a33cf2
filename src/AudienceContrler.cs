using UnityEngine;

/// <summary>
/// Starts every child Animation on a random looping clip at a random offset so the crowd does not
/// move in sync.
/// </summary>
public class AudienceContrler : MonoBehaviour
{
    private string[] names = new string[] { "Take 001", "SimpleMove", "Claping", "Strike", "LeftRightShaking","LeftShaking","RightHandShaknig" };

    // Use this for initialization
    void Start()
    {
        Animation[] animations = this.gameObject.GetComponentsInChildren<Animation>();

        foreach (Animation anim in animations)
        {
            // The integer Random.Range excludes its upper bound, so every name can be chosen.
            string random = names[Random.Range(0, names.Length)];
            anim.wrapMode = WrapMode.Loop;
            anim.GetComponent<Animation>().CrossFade(random);
            // make each go to different point in the animation
            anim[random].time = Random.Range(0f, 3f);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
