// Stand-in for the Unity player: builds what the game's scene holds, runs the frame loop in real time
// and reads typed commands (tap, press/move/release, wait, look, where, pause/resume, quit).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
    private static readonly BlockingCollection<string> commands = new BlockingCollection<string>();

    public static void Main()
    {
        BuildScene();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                commands.Add(line);
            }
            commands.Add("quit");
        }) { IsBackground = true }.Start();
        var clock = Stopwatch.StartNew();
        double last = 0, waitUntil = 0;
        while (true)
        {
            double now = clock.Elapsed.TotalSeconds;
            Engine.Step((float)(now - last));
            last = now;
            if (now >= waitUntil && commands.TryTake(out string command, 15))
            {
                Console.WriteLine("> " + command);
                string[] words = command.Trim().Split(' ', 2);
                switch (words[0])
                {
                    case "quit":
                        Engine.Quit();
                        return;
                    case "wait":
                        waitUntil = now + Parse(words[1]);
                        break;
                    default:
                        Do(words[0], words.Length > 1 ? words[1].Trim() : "");
                        break;
                }
            }
            else
            {
                Thread.Sleep(15);
            }
        }
    }

    /// <summary>The objects the game's scene holds, each with its component.</summary>
    public static void BuildScene()
    {
        // The scene is put together here in code, in this order, instead of being loaded from a
        // scene file as the Unity player does, and only these objects exist at start.
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("Canvas").AddComponent<Canvas>();
        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("ServerConfig").AddComponent<ServerConfig>();
        new GameObject("AdMgr").AddComponent<AdMgr>();
        new GameObject("InterAd_Ctrl").AddComponent<InterAd_Ctrl>();
        new GameObject("IAPCtrl").AddComponent<IAPCtrl>();
        new GameObject("GoogleAnalyticsV4").AddComponent<GoogleAnalyticsV4>();
        new GameObject("FBIsInitialized").AddComponent<FBIsInitialized>();
        new GameObject("TenJinsdk").AddComponent<TenJinsdk>();
        new GameObject("buglysdk").AddComponent<buglysdk>();
        new GameObject("ShareScript").AddComponent<ShareScript>();
        new GameObject("facebook_1").AddComponent<facebook_1>();
        new GameObject("facebook_2").AddComponent<facebook_2>();
        new GameObject("facebook_3").AddComponent<facebook_3>();
        new GameObject("Fb_Reward1").AddComponent<Fb_Reward1>();
        new GameObject("Fb_Reward2").AddComponent<Fb_Reward2>();
        new GameObject("Fb_Reward3").AddComponent<Fb_Reward3>();
        new GameObject("Fb_Reward4").AddComponent<Fb_Reward4>();
        new GameObject("Fb_Banner1").AddComponent<Fb_Banner1>();
        new GameObject("Admob_Banner1").AddComponent<Admob_Banner1>();
        new GameObject("IronSource_Reward").AddComponent<IronSource_Reward>();
        new GameObject("IronSource_Inter").AddComponent<IronSource_Inter>();
        new GameObject("DragManagerOne").AddComponent<DragManagerOne>().DragTransform = new GameObject("DragRootOne").transform;
        new GameObject("DragManagerTwo").AddComponent<DragManagerTwo>().DragTransform = new GameObject("DragRootTwo").transform;
        new GameObject("DragManagerThree").AddComponent<DragManagerThree>().DragTransform = new GameObject("DragRootThree").transform;
        new GameObject("DragManagerFour").AddComponent<DragManagerFour>().DragTransform = new GameObject("DragRootFour").transform;
    }

    private static void Do(string verb, string arg)
    {
        string[] xy = arg.Split(' ');
        switch (verb)
        {
            case "tap":
                GameObject target = Under(arg);
                if (target == null || !target.activeInHierarchy)
                {
                    Console.WriteLine("no active object " + arg);
                }
                else
                {
                    // A tap calls the UIEventListener's onClick directly, with no raycast,
                    // collider or press and release as NGUI's UICamera uses, so an active object
                    // that another one covers still gets the click.
                    Engine.Call(() => UIEventListener.Get(target).onClick?.Invoke(target));
                }
                break;
            case "press":
            case "move":
                Engine.SetMouse(true, new Vector3(Parse(xy[0]), Parse(xy[1]), 0));
                break;
            case "release":
                Engine.SetMouse(false, Input.mousePosition);
                break;
            case "look":
                Look(GameObject.Find("UiRoot")?.transform, "");
                Look(GameObject.Find("Canvas").transform, "Canvas/");
                break;
            case "where":
                GameObject found = Under(arg) ?? GameObject.Find(arg);
                Console.WriteLine(found == null ? "no object " + arg : arg + " at " + found.transform.position);
                break;
            case "pause":
                Engine.Pause(true);
                break;
            case "resume":
                Engine.Pause(false);
                break;
            default:
                Console.WriteLine("commands: tap PATH, press X Y, move X Y, release, wait SECONDS, look, where PATH, pause, resume, quit");
                break;
        }
    }

    private static GameObject Under(string path)
    {
        return GameObject.Find("UiRoot")?.transform.Find(path)?.gameObject;
    }

    private static void Look(Transform root, string prefix)
    {
        if (root == null)
        {
            return;
        }
        foreach (Transform child in root)
        {
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            string path = prefix + child.name;
            UILabel label = child.GetComponent<UILabel>();
            UISprite sprite = child.GetComponent<UISprite>();
            Console.WriteLine(path + (label != null ? " \"" + label.text.Replace("\n", "\\n") + "\"" : "") + (sprite != null && !string.IsNullOrEmpty(sprite.spriteName) ? " [" + sprite.spriteName + "]" : ""));
            Look(child, path + "/");
        }
    }

    private static float Parse(string number)
    {
        return float.Parse(number, CultureInfo.InvariantCulture);
    }
}
