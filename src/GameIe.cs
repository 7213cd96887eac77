using UnityEngine;

/// <summary>
/// Hosts the panels' coroutines and counts the game seconds since the last interstitial
/// (costbadmvtime; the callers reset it when they show one).
/// </summary>
public class GameIe : MonoBehaviour
{
    private static GameIe self;
    public static GameIe Self
    {
        get
        {
            if (self == null)
            {
                self = new GameObject("GameIe").AddComponent<GameIe>();
            }
            return self;
        }
    }

    public float costbadmvtime;

    void Update()
    {
        costbadmvtime += Time.deltaTime;
    }
}
