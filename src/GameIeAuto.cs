using UnityEngine;

/// <summary>
/// Hosts coroutines that must outlive the panel that starts them (the video tap guards, the
/// shop's bar animation).
/// </summary>
public class GameIeAuto : MonoBehaviour
{
    private static GameIeAuto self;
    public static GameIeAuto Self
    {
        get
        {
            if (self == null)
            {
                self = new GameObject("GameIeAuto").AddComponent<GameIeAuto>();
            }
            return self;
        }
    }
}
