/*
 * Sets up the looping clips, layers and mixing transforms of the attached legacy Animation
 * component at start, then stops all playback so nothing runs until a clip is cross-faded in. The
 * three methods reassign the layers of two named clips before cross-fading. In Unity, a clip on a
 * higher layer overrides lower layers on the bones they share, so these layer changes decide which
 * clip wins where two clips overlap.
 */
using UnityEngine;

public class AnimationMixer : MonoBehaviour {
    public Transform shoulder;
    
    void Start()
    {
        GetComponent<Animation>().wrapMode = WrapMode.Loop;
        GetComponent<Animation>()["cross"].wrapMode = WrapMode.Loop;

        //An animation with higher priority should be named first.
        //An animation with higher priority will use bone transition takes effect
        GetComponent<Animation>()["standard_walk_inPlace"].layer = 0;
        GetComponent<Animation>()["cross"].layer = 1;
        // The order is walk 0, cross 1, running 2, so running overrides cross and cross overrides
        // walk on shared bones.
        GetComponent<Animation>()["running_inPlace"].layer = 2;
        
        // "cross" now animates only the shoulder transform and its children, so it can layer over
        // the walk's lower body.
        GetComponent<Animation>()["cross"].AddMixingTransform( shoulder );
        GetComponent<Animation>()[ "box_walk" ].AddMixingTransform( gameObject.transform );

        GetComponent<Animation>().Stop();
        
        print("hello world");
    }

    

    public void MergeTwoAnimations(string highPriorityAnimation, string lowPriorityAnimation)
    {
        //Swap animation name
        GetComponent<Animation>()[lowPriorityAnimation].layer = 0;
        // The high clip is moved to 2 and the low clip to 0, so the high clip wins on the bones
        // they share.
        GetComponent<Animation>()[highPriorityAnimation].layer = 2;

        GetComponent<Animation>().CrossFade(highPriorityAnimation);
    }

    void UndoMixedAnimation(string highPriorityAnimation, string lowPriorityAnimation)
    {
        GetComponent<Animation>()[lowPriorityAnimation].layer = 1;
        // Both clips go on one layer, so the default CrossFade fades out the high clip while the
        // low one fades in.
        GetComponent<Animation>()[highPriorityAnimation].layer = 1;

        GetComponent<Animation>().CrossFade(lowPriorityAnimation);
    }

    void ApplyThirdAnimation(string highPriorityAnimation, string lowPriorityAnimation, string thirdAnimation)
    {
        GetComponent<Animation>()[lowPriorityAnimation].layer = 0;
        GetComponent<Animation>()[highPriorityAnimation].layer = 0;

        GetComponent<Animation>().CrossFade(thirdAnimation);
    }
}
