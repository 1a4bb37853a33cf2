/*
 * Holds serializable settings for each easing mode, so Unity can store and edit them; the in, out
 * and in-out variants of each family share one nested parameter type but get separate instances.
 */
using UnityEngine;

[System.Serializable]
public class EasingEquationsParameters
{
    public CustomParameters Custom;
    public EaseInOutParameters EaseIn;
    public EaseInOutParameters EaseOut;
    public EaseInOutParameters EaseInOut;
    public EaseInOutElasticParameters EaseInElastic;
    public EaseInOutElasticParameters EaseOutElastic;
    public EaseInOutElasticParameters EaseInOutElastic;

    [System.Serializable]
    public class CustomParameters
    {
        /// <summary>
        /// Defaults to a straight line from (0,0) to (1,1).
        /// </summary>
        public AnimationCurve Curve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);
    }

    [System.Serializable]
    public class EaseInOutParameters
    {
        [Range(2,25)]
        public int EasingPower = 2;
    }

    [System.Serializable]
    public class EaseInOutElasticParameters
    {
         [Range(0.1f, 0.9f)]
         public float ElasticityPower = 0.5f;
    }
}
