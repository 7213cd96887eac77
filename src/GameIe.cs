using UnityEngine;

/// <summary>
/// Hosts the panels' coroutines and counts the game seconds since the last interstitial
/// (costbadmvtime; the callers reset it when they show one).
/// </summary>
public class GameIe : MonoSingleton<GameIe>
{
    public static GameIe Self
    {
        get { return Instance; }
    }

    public float costbadmvtime;

    void Update()
    {
        costbadmvtime += Time.deltaTime;
    }
}
