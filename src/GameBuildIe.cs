using UnityEngine;

/// <summary>
/// Hosts the 3D town's walking coroutines, which DBuildManagerTwo stops all at once.
/// </summary>
public class GameBuildIe : MonoBehaviour
{
    private static GameBuildIe self;
    public static GameBuildIe Self
    {
        get
        {
            if (self == null)
            {
                self = new GameObject("GameBuildIe").AddComponent<GameBuildIe>();
            }
            return self;
        }
    }
}
