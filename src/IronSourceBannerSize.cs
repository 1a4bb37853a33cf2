/// <summary>
/// Banner size choices numbered 1 to 5, one marked obsolete.
/// </summary>
public enum IronSourceBannerSize
{
    BANNER = 1,
    LARGE_BANNER = 2,
    RECTANGLE_BANNER = 3,
    [System.Obsolete]
    TABLET_BANNER = 4,
    SMART_BANNER = 5
}
