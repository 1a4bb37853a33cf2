// Stand-in for the iTween tweening library: only what the game calls, run over the engine stand-in's frame loop.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each call adds one iTween component to the target. Its Update counts down the delay, then
/// moves the driven value from where it is at that moment to the target over "time" seconds;
/// when done it sets the exact target value, destroys itself and sends "oncomplete" with
/// SendMessage to "oncompletetarget" (default: the tweened object). When a tween starts, it
/// stops any running tween of the same kind (move, scale, rotate, fade) on the same object.
/// Time is Time.deltaTime, or Time.unscaledDeltaTime with "ignoretimescale". A tween with no
/// delay starts at the call, and one with no delay and no time also ends at the call.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInQuad, easeOutQuad, easeInOutQuad,
        easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart,
        easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine,
        easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc,
        easeInBounce, easeOutBounce, easeInOutBounce,
        easeInBack, easeOutBack, easeInOutBack,
        easeInElastic, easeOutElastic, easeInOutElastic,
        spring
    }

    enum Kind { Move, Scale, Rotate, Fade }

    Kind kind;
    Hashtable args;
    EaseType ease;
    float duration;
    float delayLeft;
    float elapsed;
    bool ignoreTimeScale;
    bool isLocal;
    bool started;
    bool finished;

    Vector3 fromVector;
    Vector3 toVector;

    Image[] fadeImages;
    Text[] fadeTexts;
    float[] fadeImageFrom;
    float[] fadeTextFrom;
    float fadeTo;

    // ---------------------------------------------------------------- public API

    /// <summary>
    /// Builds an argument table from key/value pairs. Keys are stored lower-cased, so "Time"
    /// and "time" are the same key.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        if (args == null) throw new ArgumentNullException(nameof(args));
        if (args.Length % 2 != 0)
            throw new ArgumentException("iTween.Hash takes key/value pairs, but got an odd number of arguments (" + args.Length + ").");
        var table = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length; i += 2)
        {
            if (!(args[i] is string key))
                throw new ArgumentException("iTween.Hash: the key at position " + i + " is not a string.");
            table[key.ToLowerInvariant()] = args[i + 1];
        }
        return table;
    }

    /// <summary>Moves to "position" and/or "x"/"y"/"z"; world position unless "islocal".</summary>
    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Move);

    /// <summary>Scales (localScale) to "scale" and/or "x"/"y"/"z".</summary>
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Scale);

    /// <summary>
    /// Sets localScale to the given "scale" and/or "x"/"y"/"z" at once, then tweens it back to
    /// the scale the object had before the call.
    /// </summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        if (target == null) throw new ArgumentNullException(nameof(target));
        Hashtable table = Normalize(args);
        Vector3 original = target.transform.localScale;
        target.transform.localScale = Resolve(original, table, "scale");
        table.Remove("x");
        table.Remove("y");
        table.Remove("z");
        table["scale"] = original;
        Launch(target, table, Kind.Scale);
    }

    /// <summary>
    /// Rotates to the Euler angles "rotation" and/or "x"/"y"/"z" along the shortest way on each
    /// axis; world rotation unless "islocal".
    /// </summary>
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Rotate);

    /// <summary>
    /// Fades the alpha of every UI Image and Text on the object and its children to "alpha"
    /// (default 0).
    /// </summary>
    public static void FadeTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Fade);

    // ---------------------------------------------------------------- setup

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        if (target == null) throw new ArgumentNullException(nameof(target));
        Hashtable table = Normalize(args);

        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = table;
        tween.duration = Math.Max(0f, table.ContainsKey("time") ? ToFloat(table["time"], "time") : 1f);
        tween.delayLeft = table.ContainsKey("delay") ? ToFloat(table["delay"], "delay") : 0f;
        tween.ignoreTimeScale = table.ContainsKey("ignoretimescale") && ToBool(table["ignoretimescale"], "ignoretimescale");
        tween.isLocal = table.ContainsKey("islocal") && ToBool(table["islocal"], "islocal");
        tween.ease = table.ContainsKey("easetype") ? ToEase(table["easetype"]) : EaseType.easeOutExpo;

        if (tween.delayLeft <= 0f)
        {
            tween.Begin();
            if (tween.duration <= 0f)
                tween.Finish();
        }
    }

    static Hashtable Normalize(Hashtable args)
    {
        var table = new Hashtable();
        if (args == null) return table;
        foreach (DictionaryEntry entry in args)
        {
            if (!(entry.Key is string key))
                throw new ArgumentException("iTween: argument keys must be strings.");
            table[key.ToLowerInvariant()] = entry.Value;
        }
        return table;
    }

    /// <summary>The current vector with the table's whole-vector key and single axes applied.</summary>
    static Vector3 Resolve(Vector3 current, Hashtable table, string vectorKey)
    {
        Vector3 v = current;
        if (table.ContainsKey(vectorKey))
        {
            if (!(table[vectorKey] is Vector3 whole))
                throw new ArgumentException("iTween: \"" + vectorKey + "\" must be a Vector3.");
            v = whole;
        }
        if (table.ContainsKey("x")) v.x = ToFloat(table["x"], "x");
        if (table.ContainsKey("y")) v.y = ToFloat(table["y"], "y");
        if (table.ContainsKey("z")) v.z = ToFloat(table["z"], "z");
        return v;
    }

    static float ToFloat(object value, string key)
    {
        if (value is IConvertible convertible)
        {
            try { return convertible.ToSingle(CultureInfo.InvariantCulture); }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { }
        }
        throw new ArgumentException("iTween: \"" + key + "\" must be a number, got " + (value ?? "null") + ".");
    }

    static bool ToBool(object value, string key)
    {
        if (value is bool b) return b;
        if (value is string s && bool.TryParse(s, out bool parsed)) return parsed;
        throw new ArgumentException("iTween: \"" + key + "\" must be a bool, got " + (value ?? "null") + ".");
    }

    static EaseType ToEase(object value)
    {
        if (value is EaseType e) return e;
        if (value is string s && Enum.TryParse(s, true, out EaseType parsed) && Enum.IsDefined(typeof(EaseType), parsed))
            return parsed;
        throw new ArgumentException("iTween: unknown easetype " + (value ?? "null") + ".");
    }

    // ---------------------------------------------------------------- running

    void Update()
    {
        if (finished) return;
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!started)
        {
            delayLeft -= dt;
            if (delayLeft > 0f) return;
            dt = -delayLeft; // the part of this frame past the end of the delay
            Begin();
        }
        elapsed += dt;
        if (elapsed >= duration)
        {
            Finish();
            return;
        }
        Apply(Ease(ease, elapsed / duration));
    }

    /// <summary>Stops running tweens of the same kind here and captures the start values.</summary>
    void Begin()
    {
        started = true;
        foreach (iTween other in gameObject.GetComponentsInChildren<iTween>(true))
        {
            if (ReferenceEquals(other, this) || !ReferenceEquals(other.gameObject, gameObject)) continue;
            if (other.started && !other.finished && other.kind == kind)
                other.Stop();
        }

        Transform t = transform;
        switch (kind)
        {
            case Kind.Move:
                fromVector = isLocal ? t.localPosition : t.position;
                toVector = Resolve(fromVector, args, "position");
                break;
            case Kind.Scale:
                fromVector = t.localScale;
                toVector = Resolve(fromVector, args, "scale");
                break;
            case Kind.Rotate:
                fromVector = isLocal ? t.localEulerAngles : t.eulerAngles;
                toVector = Resolve(fromVector, args, "rotation");
                break;
            case Kind.Fade:
                fadeTo = args.ContainsKey("alpha") ? ToFloat(args["alpha"], "alpha")
                       : args.ContainsKey("amount") ? ToFloat(args["amount"], "amount")
                       : 0f;
                fadeImages = gameObject.GetComponentsInChildren<Image>(true);
                fadeTexts = gameObject.GetComponentsInChildren<Text>(true);
                fadeImageFrom = new float[fadeImages.Length];
                for (int i = 0; i < fadeImages.Length; i++) fadeImageFrom[i] = fadeImages[i].color.a;
                fadeTextFrom = new float[fadeTexts.Length];
                for (int i = 0; i < fadeTexts.Length; i++) fadeTextFrom[i] = fadeTexts[i].color.a;
                break;
        }
    }

    /// <summary>Sets the driven value at eased progress p (0 = start, 1 = target).</summary>
    void Apply(float p)
    {
        switch (kind)
        {
            case Kind.Move:
                SetMove(Blend(fromVector, toVector, p));
                break;
            case Kind.Scale:
                transform.localScale = Blend(fromVector, toVector, p);
                break;
            case Kind.Rotate:
                SetRotation(new Vector3(
                    fromVector.x + ShortestDelta(fromVector.x, toVector.x) * p,
                    fromVector.y + ShortestDelta(fromVector.y, toVector.y) * p,
                    fromVector.z + ShortestDelta(fromVector.z, toVector.z) * p));
                break;
            case Kind.Fade:
                for (int i = 0; i < fadeImages.Length; i++)
                    if (fadeImages[i] != null) SetAlpha(fadeImages[i], fadeImageFrom[i] + (fadeTo - fadeImageFrom[i]) * p);
                for (int i = 0; i < fadeTexts.Length; i++)
                    if (fadeTexts[i] != null) SetAlpha(fadeTexts[i], fadeTextFrom[i] + (fadeTo - fadeTextFrom[i]) * p);
                break;
        }
    }

    /// <summary>Sets exactly the target value.</summary>
    void ApplyEnd()
    {
        switch (kind)
        {
            case Kind.Move: SetMove(toVector); break;
            case Kind.Scale: transform.localScale = toVector; break;
            case Kind.Rotate: SetRotation(toVector); break;
            case Kind.Fade:
                foreach (Image image in fadeImages) if (image != null) SetAlpha(image, fadeTo);
                foreach (Text text in fadeTexts) if (text != null) SetAlpha(text, fadeTo);
                break;
        }
    }

    void Finish()
    {
        if (finished) return;
        finished = true;
        ApplyEnd();
        Destroy(this);

        string method = args.ContainsKey("oncomplete") ? args["oncomplete"]?.ToString() : null;
        if (string.IsNullOrEmpty(method)) return;
        GameObject receiver = gameObject;
        if (args.ContainsKey("oncompletetarget") && args["oncompletetarget"] is GameObject given && given != null)
            receiver = given;
        receiver.SendMessage(method);
    }

    /// <summary>Ends this tween where it is, without its completion message.</summary>
    void Stop()
    {
        finished = true;
        Destroy(this);
    }

    void SetMove(Vector3 v)
    {
        if (isLocal) transform.localPosition = v;
        else transform.position = v;
    }

    void SetRotation(Vector3 euler)
    {
        if (isLocal) transform.localEulerAngles = euler;
        else transform.eulerAngles = euler;
    }

    static void SetAlpha(Image image, float alpha)
    {
        Color c = image.color;
        c.a = alpha;
        image.color = c;
    }

    static void SetAlpha(Text text, float alpha)
    {
        Color c = text.color;
        c.a = alpha;
        text.color = c;
    }

    static Vector3 Blend(Vector3 a, Vector3 b, float p) =>
        new Vector3(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p, a.z + (b.z - a.z) * p);

    /// <summary>Signed angle in -180..180 that turns <paramref name="from"/> onto <paramref name="to"/>.</summary>
    static float ShortestDelta(float from, float to)
    {
        float d = (to - from) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return d;
    }

    // ---------------------------------------------------------------- easing

    /// <summary>Maps linear progress t (0..1) to eased progress; 0 at 0 and 1 at 1.</summary>
    static float Ease(EaseType type, float t)
    {
        double x = t;
        double r;
        switch (type)
        {
            case EaseType.linear: r = x; break;
            case EaseType.easeInQuad: r = PowIn(x, 2); break;
            case EaseType.easeOutQuad: r = PowOut(x, 2); break;
            case EaseType.easeInOutQuad: r = PowInOut(x, 2); break;
            case EaseType.easeInCubic: r = PowIn(x, 3); break;
            case EaseType.easeOutCubic: r = PowOut(x, 3); break;
            case EaseType.easeInOutCubic: r = PowInOut(x, 3); break;
            case EaseType.easeInQuart: r = PowIn(x, 4); break;
            case EaseType.easeOutQuart: r = PowOut(x, 4); break;
            case EaseType.easeInOutQuart: r = PowInOut(x, 4); break;
            case EaseType.easeInQuint: r = PowIn(x, 5); break;
            case EaseType.easeOutQuint: r = PowOut(x, 5); break;
            case EaseType.easeInOutQuint: r = PowInOut(x, 5); break;
            case EaseType.easeInSine: r = 1 - Math.Cos(x * Math.PI / 2); break;
            case EaseType.easeOutSine: r = Math.Sin(x * Math.PI / 2); break;
            case EaseType.easeInOutSine: r = (1 - Math.Cos(Math.PI * x)) / 2; break;
            case EaseType.easeInExpo: r = x <= 0 ? 0 : Math.Pow(2, 10 * x - 10); break;
            case EaseType.easeOutExpo: r = x >= 1 ? 1 : 1 - Math.Pow(2, -10 * x); break;
            case EaseType.easeInOutExpo:
                r = x <= 0 ? 0 : x >= 1 ? 1 : x < 0.5 ? Math.Pow(2, 20 * x - 10) / 2 : (2 - Math.Pow(2, -20 * x + 10)) / 2;
                break;
            case EaseType.easeInCirc: r = 1 - Math.Sqrt(Math.Max(0, 1 - x * x)); break;
            case EaseType.easeOutCirc: r = Math.Sqrt(Math.Max(0, 1 - (x - 1) * (x - 1))); break;
            case EaseType.easeInOutCirc:
                r = x < 0.5
                    ? (1 - Math.Sqrt(Math.Max(0, 1 - 4 * x * x))) / 2
                    : (Math.Sqrt(Math.Max(0, 1 - (2 * x - 2) * (2 * x - 2))) + 1) / 2;
                break;
            case EaseType.easeInBounce: r = 1 - BounceOut(1 - x); break;
            case EaseType.easeOutBounce: r = BounceOut(x); break;
            case EaseType.easeInOutBounce: r = x < 0.5 ? (1 - BounceOut(1 - 2 * x)) / 2 : (1 + BounceOut(2 * x - 1)) / 2; break;
            case EaseType.easeInBack: r = BackIn(x); break;
            case EaseType.easeOutBack: r = 1 - BackIn(1 - x); break;
            case EaseType.easeInOutBack: r = x < 0.5 ? BackIn(2 * x) / 2 : 1 - BackIn(2 - 2 * x) / 2; break;
            case EaseType.easeInElastic: r = 1 - ElasticOut(1 - x); break;
            case EaseType.easeOutElastic: r = ElasticOut(x); break;
            case EaseType.easeInOutElastic: r = x < 0.5 ? (1 - ElasticOut(1 - 2 * x)) / 2 : (1 + ElasticOut(2 * x - 1)) / 2; break;
            case EaseType.spring: r = 1 - Math.Cos(x * Math.PI * 2.5) * Math.Exp(-6 * x); break;
            default: r = x; break;
        }
        return (float)r;
    }

    static double PowIn(double x, int n) => Math.Pow(x, n);

    static double PowOut(double x, int n) => 1 - Math.Pow(1 - x, n);

    static double PowInOut(double x, int n) =>
        x < 0.5 ? Math.Pow(2 * x, n) / 2 : 1 - Math.Pow(2 - 2 * x, n) / 2;

    /// <summary>Four falls of shrinking height, landing on 1.</summary>
    static double BounceOut(double x)
    {
        const double k = 7.5625;
        if (x < 1 / 2.75) return k * x * x;
        if (x < 2 / 2.75) { x -= 1.5 / 2.75; return k * x * x + 0.75; }
        if (x < 2.5 / 2.75) { x -= 2.25 / 2.75; return k * x * x + 0.9375; }
        x -= 2.625 / 2.75;
        return k * x * x + 0.984375;
    }

    /// <summary>Pulls back about 10% below the start before heading to the end.</summary>
    static double BackIn(double x)
    {
        const double s = 1.70158;
        return x * x * ((s + 1) * x - s);
    }

    static double ElasticOut(double x)
    {
        if (x <= 0) return 0;
        if (x >= 1) return 1;
        return Math.Pow(2, -10 * x) * Math.Sin((10 * x - 0.75) * (2 * Math.PI / 3)) + 1;
    }
}
