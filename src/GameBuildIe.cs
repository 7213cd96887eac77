using UnityEngine;

/// <summary>
/// Hosts the 3D town's walking coroutines, which DBuildManagerTwo stops all at once.
/// </summary>
public class GameBuildIe : MonoSingleton<GameBuildIe>
{
    public static GameBuildIe Self
    {
        get { return Instance; }
    }
}
