using UnityEngine;

/// <summary>
/// Hosts coroutines that must outlive the panel that starts them (the video tap guards, the
/// shop's bar animation).
/// </summary>
public class GameIeAuto : MonoSingleton<GameIeAuto>
{
    public static GameIeAuto Self
    {
        get { return Instance; }
    }
}
