using System;
using UnityEngine;

/// <summary>
/// Fourth rewarded video slot; RewardAd_Ctrl only subscribes to its events.
/// </summary>
public class Fb_Reward4 : MonoBehaviour
{
    public static Fb_Reward4 Instance;

    public event Action OnRewardedAd;
    public event Action OnRewardAdStatusChange;
    public event Action OnRewardPlayFailed;
    public event Action OnRewardAdClosed;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
}
