// Stand-in for NGUI's TweenScale: only what the game calls, run over the engine stand-in's frame loop.
using UnityEngine;

/// <summary>
/// While enabled, swings localScale from `from` to `to` and back (ping-pong), each way taking
/// `duration` seconds; disabling it leaves the scale where it is, enabling restarts at `from`.
/// Like NGUI's default it counts unscaled time unless ignoreTimeScale is false.
/// </summary>
public class TweenScale : MonoBehaviour
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    public float duration = 1f;
    public bool ignoreTimeScale = true;

    float timer;

    void OnEnable() => timer = 0f;

    void Update()
    {
        timer += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float t;
        if (duration <= 0f)
        {
            t = 1f;
        }
        else
        {
            // position in a 2 * duration cycle: 0..1 going out, 1..0 coming back
            float phase = (timer / duration) % 2f;
            t = phase <= 1f ? phase : 2f - phase;
        }
        transform.localScale = Vector3.Lerp(from, to, t);
    }
}
