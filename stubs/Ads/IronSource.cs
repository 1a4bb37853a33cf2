// Stand-in for the IronSource ad-service SDK: plain, nothing is served; it records what was asked of it.
using System;
using System.Collections.Generic;

/// <summary>Entry point of the ad service.</summary>
public static class IronSource
{
    static IronSourceAgent agent;

    /// <summary>The agent, made on first use; set it to null to start over with a fresh one.</summary>
    public static IronSourceAgent Agent
    {
        get => agent ?? (agent = new IronSourceAgent());
        set => agent = value;
    }
}

/// <summary>
/// Records each request in order: "loadBanner SIZE POSITION", "displayBanner",
/// "showRewardedVideo", "showOfferwall". No ad is ever shown and no reward is ever given.
/// </summary>
public class IronSourceAgent
{
    /// <summary>The requests made, oldest first.</summary>
    public List<string> requests = new List<string>();

    /// <summary>What isRewardedVideoAvailable() answers; false unless a test sets it.</summary>
    public bool rewardedVideoAvailable;

    /// <summary>Size and position of the last loadBanner (the game's own enum values).</summary>
    public object lastBannerSize;
    public object lastBannerPosition;

    /// <summary>
    /// Takes the game's IronSourceBannerSize and IronSourceBannerPosition values (typed as Enum,
    /// since this assembly cannot see the game's enums).
    /// </summary>
    public void loadBanner(Enum size, Enum position)
    {
        lastBannerSize = size;
        lastBannerPosition = position;
        requests.Add("loadBanner " + (size?.ToString() ?? "null") + " " + (position?.ToString() ?? "null"));
    }

    public void displayBanner() => requests.Add("displayBanner");

    public bool isRewardedVideoAvailable() => rewardedVideoAvailable;

    /// <summary>Records the request only: nothing plays and no reward callback follows.</summary>
    public void showRewardedVideo() => requests.Add("showRewardedVideo");

    public void showOfferwall() => requests.Add("showOfferwall");
}
