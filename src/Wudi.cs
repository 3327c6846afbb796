/// <summary>
/// Why the next invincibility starts: after a revival (isresur) or after landing from a flight
/// (flydown). ItemEffectManger picks the invincible time from them.
/// </summary>
public static class Wudi
{
    public static bool isresur;
    public static bool flydown;
}
