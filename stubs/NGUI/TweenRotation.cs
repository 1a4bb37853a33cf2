// Stand-in for NGUI's TweenRotation: only what the game calls, run over the engine stand-in's frame loop.
using UnityEngine;

/// <summary>
/// While enabled, turns localEulerAngles from `from` to `to` (straight lerp of the angles) over
/// `duration` seconds, then stays at `to` and disables itself, as NGUI's one-shot tweens do, so
/// that setting enabled = true again replays it (OnEnable restarts the timer). Like NGUI's
/// default it counts unscaled time unless ignoreTimeScale is false.
/// </summary>
public class TweenRotation : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1f;
    public bool ignoreTimeScale = true;

    float timer;

    void OnEnable() => timer = 0f;

    void Update()
    {
        timer += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (duration <= 0f || timer >= duration)
        {
            transform.localEulerAngles = to;
            enabled = false;
            return;
        }
        transform.localEulerAngles = Vector3.Lerp(from, to, timer / duration);
    }
}
