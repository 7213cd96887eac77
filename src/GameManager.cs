using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's scene root: screen scale factors, the panel flags, the current land's earnings per
/// second (paid every second), the buff timers and the time kept for offline earnings.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Self;

    public bool candrag = true;
    public int moneynub;
    public bool canshowshopzhekou;
    public bool haveshowshopzhekou;
    public bool canshowadvmv = true;

    public float XCoefficient, YCoefficient, ZCoefficient;
    public float XBigCoefficient, YBigCoefficient, ZBigCoefficient;
    public float heightclient;
    public bool isFullScreen;

    /// <summary>
    /// Each frame for each timed buff of the current land: its BufIndex, the used fraction (0-1)
    /// and the time left in 1/100 s.
    /// </summary>
    public event Action<int, float, int> UpdateBuffer;

    /// <summary>
    /// The current land's earnings per second.
    /// </summary>
    public BigInt AllBuildEarn;

    private float earntime;
    private float buftime;
    private bool paused;

    void Awake()
    {
        Self = this;
        // The views are made for 720 x 1280; wider screens scale them down, taller ones get a
        // wider camera view.
        float tall = Screen.height * 1f / Screen.width / (1280f / 720f);
        XCoefficient = YCoefficient = ZCoefficient = Math.Min(1f, tall);
        XBigCoefficient = YBigCoefficient = ZBigCoefficient = Math.Min(1f, tall);
        heightclient = 3f * tall;
        isFullScreen = tall > 1.1f;
        ConfigManager.Load();
        UpdateAllBuildEarn();
    }

    IEnumerator Start()
    {
        UpdateEarns(-1);
        SoundHelper.Self.SetBackSound(!PlayerPrefs.HasKey("MusicSwitch") || PlayerPrefs.GetInt("MusicSwitch") == 0);
        // The second land's 3D scene: its ten buildings open, one idle walk each from its place
        // (1-10) on the path, and DragManagerTwo scrolls the scene's camera.
        if (ConfigManager.CurUseConfig.CurLandIndex == 2)
        {
            DBuildManagerTwo scene = DBuildManagerTwo.Self;
            scene.SetShow();
            FindObjectOfType<DragManagerTwo>().DragTransform = scene.Father.transform.Find("DragPos");
            for (int n = 1; n <= scene.indexlist.Length; n++)
            {
                scene.SetLockType(false, scene.indexlist[n - 1], false);
                GameBuildIe.Self.StartCoroutine(scene.PlayIdleAni(n));
            }
        }
        // A frame later, so that the other objects' Start (AdMgr's, which the offline panel asks)
        // have run.
        yield return null;
        ConfigManager.OfflineEarnings();
    }

    /// <summary>
    /// Base earnings x UnlockingPrice x each earning buff's BufUpClient x the angel bonus
    /// (angels x Angelmod / 100 + 100) / 100, shown on the HUD.
    /// </summary>
    public void UpdateAllBuildEarn()
    {
        LandData land = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land;
        BigInt earn = new BigInt(land.Earn) * land.UnlockingPrice;
        foreach (BufItem buf in land.Buflist)
        {
            if (buf.BufIndex == 1)
            {
                earn = earn * buf.BufUpClient;
            }
        }
        AllBuildEarn = earn * ((new BigInt(land.AngelcoinNub) * land.Angelmod) / 100 + 100) / 100;
        UiRolePanel.Self.SetEarns(AllBuildEarn);
    }

    /// <summary>
    /// Shows the earnings per second and the money on the HUD; index -1 stands for all buildings.
    /// </summary>
    public void UpdateEarns(int index)
    {
        UiRolePanel.Self.SetEarns(AllBuildEarn);
        UiRolePanel.Self.MoneyAni();
    }

    void Update()
    {
        if (paused)
        {
            return;
        }
        earntime += Time.deltaTime;
        if (earntime >= 1f)
        {
            int seconds = (int)earntime;
            earntime -= seconds;
            ConfigManager.UpdateCurLandBuildCoin(AllBuildEarn * seconds);
        }
        buftime += Time.deltaTime * 100f;
        int add = (int)buftime;
        buftime -= add;
        List<BufItem> list = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist;
        foreach (BufItem buf in list.ToArray())
        {
            // Buffs without a time last until something removes them.
            if (buf.TotalTime <= 0)
            {
                continue;
            }
            buf.HaveRunTime += add;
            if (UpdateBuffer != null)
            {
                UpdateBuffer(buf.BufIndex, Math.Min(1f, buf.HaveRunTime * 1f / buf.TotalTime), Math.Max(0, buf.TotalTime - buf.HaveRunTime));
            }
            if (buf.HaveRunTime >= buf.TotalTime)
            {
                list.Remove(buf);
                UpdateAllBuildEarn();
                UpdateEarns(-1);
                ConfigManager.Save();
            }
        }
    }

    private void SaveTime()
    {
        PlayerPrefs.SetString(ConfigManager.OfflineTimeKey, ConfigManager.GetCurrentTimeUnix().ToString());
        ConfigManager.Save();
    }

    void OnApplicationPause(bool pause)
    {
        paused = pause;
        if (pause)
        {
            SaveTime();
        }
        else
        {
            ConfigManager.OfflineEarnings();
        }
    }

    void OnApplicationQuit()
    {
        SaveTime();
    }
}
