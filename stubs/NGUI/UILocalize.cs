// Stand-in for NGUI's UILocalize: only what the game calls; sets the UILabel on its GameObject from Localization.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows Localization.Get(key) in the UILabel on the same GameObject: when it is enabled, when
/// the key is set while it is enabled, and whenever Localization's language is set.
/// </summary>
public class UILocalize : MonoBehaviour
{
    /// <summary>Every UILocalize that has woken and is not destroyed.</summary>
    static readonly List<UILocalize> registry = new List<UILocalize>();

    string mKey;
    bool mLive; // between OnEnable and OnDisable

    public string key
    {
        get => mKey;
        set
        {
            mKey = value;
            if (mLive && enabled) Localize();
        }
    }

    void Awake() => Register();

    void OnEnable()
    {
        Register();
        mLive = true;
        Localize();
    }

    void OnDisable() => mLive = false;

    void OnDestroy()
    {
        mLive = false;
        registry.Remove(this);
    }

    void Register()
    {
        if (!registry.Contains(this)) registry.Add(this);
    }

    void Localize()
    {
        if (string.IsNullOrEmpty(mKey)) return;
        UILabel label = GetComponent<UILabel>();
        if (label != null) label.text = Localization.Get(mKey);
    }

    /// <summary>Relocalizes every enabled UILocalize on an active object.</summary>
    internal static void LocalizeAll()
    {
        foreach (UILocalize item in registry.ToArray())
        {
            if (item == null)
            {
                registry.Remove(item);
                continue;
            }
            if (item.mLive && item.enabled) item.Localize();
        }
    }
}
